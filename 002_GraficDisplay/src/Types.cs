/*
 * Declares the enums GraphType, Winding and Language, and cPoint, a struct holding two public
 * float coordinates.
 */
namespace GraficDisplay {
    #region Using Directives (28) 

    using System.Windows.Forms;

    #endregion Using Directives 
    public enum GraphType { ANALOG, DIGITAL, SUM, ANALOG_VOLTAGE }
    public enum Winding { Primary, Secondary }
    public enum Language { Default, English };


    /// <summary>
    /// Being a struct, assigning a cPoint copies both fields.
    /// </summary>
    public struct cPoint {
        #region Fields (2) 

        public float x;
        public float y;

        #endregion Fields 
    }
}
