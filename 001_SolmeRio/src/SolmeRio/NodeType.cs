/*
 * Kinds of project tree node, each pinned to an explicit integer value.
 */
namespace SolmeRio {
    public enum NodeType {
        Root = 0,
        Rfs = 1,
        Device = 2,
        Folder = 3,
        Document = 4,
        Tgz = 5,
        ForeignFolder = 6,
        Foreign =7
    }
}
