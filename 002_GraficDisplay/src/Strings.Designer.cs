namespace GraficDisplay {
    /// <summary>
    ///   Klasa zasobu wymagająca fortyfikacji (silnego typu) do wyszukiwania zlokalizowanych ciągów itd.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana przez narzędzie StronglyTypedResourceBuilder
    // przy użyciu narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik .ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie menedżera ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GraficDisplay.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Nadpisuje właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobu przy użyciu tej klasy zasobu z silnym typem.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Średnia.
        /// </summary>
        internal static string Avg {
            get {
                return ResourceManager.GetString("Avg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd: niewłaściwy format pliku .cfg lub brak danych w pliku.
        /// </summary>
        internal static string BrakDanych {
            get {
                return ResourceManager.GetString("BrakDanych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do COMPLEX.
        /// </summary>
        internal static string COMPLEX {
            get {
                return ResourceManager.GetString("COMPLEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do DIFFERENCE.
        /// </summary>
        internal static string DIF {
            get {
                return ResourceManager.GetString("DIF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do DIVISION.
        /// </summary>
        internal static string DIV {
            get {
                return ResourceManager.GetString("DIV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do FI0.
        /// </summary>
        internal static string FI0 {
            get {
                return ResourceManager.GetString("FI0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do HARMONIC.
        /// </summary>
        internal static string HAR {
            get {
                return ResourceManager.GetString("HAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do harmoniczna.
        /// </summary>
        internal static string Harmoniczna {
            get {
                return ResourceManager.GetString("Harmoniczna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do harmoniczna RMS.
        /// </summary>
        internal static string HarmonicznaRMS {
            get {
                return ResourceManager.GetString("HarmonicznaRMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do HARMONIC_RMS.
        /// </summary>
        internal static string HARRMS {
            get {
                return ResourceManager.GetString("HARRMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do IloczynPrzebiegów.
        /// </summary>
        internal static string IloczynPrzebiegów {
            get {
                return ResourceManager.GetString("IloczynPrzebiegów", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do IloczynRMS.
        /// </summary>
        internal static string IloczynRMS {
            get {
                return ResourceManager.GetString("IloczynRMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Iloczyn Wartości Chwilowych.
        /// </summary>
        internal static string IloczynWartościChwilowych {
            get {
                return ResourceManager.GetString("IloczynWartościChwilowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do IlorazRMS.
        /// </summary>
        internal static string IlorazRMS {
            get {
                return ResourceManager.GetString("IlorazRMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kąt Między Przebiegami.
        /// </summary>
        internal static string KątMiędzyPrzebiegami {
            get {
                return ResourceManager.GetString("KątMiędzyPrzebiegami", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Osiągnięto maksymalną liczbę wykresów (20)..
        /// </summary>
        internal static string MaxGraphs {
            get {
                return ResourceManager.GetString("MaxGraphs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do MODULATE.
        /// </summary>
        internal static string MI {
            get {
                return ResourceManager.GetString("MI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zalecany zoom: 1600%.
        /// </summary>
        internal static string MPW {
            get {
                return ResourceManager.GetString("MPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do MULTIPLY.
        /// </summary>
        internal static string MUL {
            get {
                return ResourceManager.GetString("MUL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odjemna.
        /// </summary>
        internal static string Odjemna {
            get {
                return ResourceManager.GetString("Odjemna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odjemnik.
        /// </summary>
        internal static string Odjemnik {
            get {
                return ResourceManager.GetString("Odjemnik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Okres.
        /// </summary>
        internal static string Okres {
            get {
                return ResourceManager.GetString("Okres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwórz w nowym oknie.
        /// </summary>
        internal static string OtwórzWNowymOknieToolStripMenuItem {
            get {
                return ResourceManager.GetString("OtwórzWNowymOknieToolStripMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pliki COMTRADE (*.cfg, *.hdr, *.inf)|*.hdr;*.inf;*.cfg|Wszystkie pliki (*.*)|*.*.
        /// </summary>
        internal static string PlikiCOMTRADECfgCfgAllFiles {
            get {
                return ResourceManager.GetString("PlikiCOMTRADECfgCfgAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do RMS.
        /// </summary>
        internal static string RMS {
            get {
                return ResourceManager.GetString("RMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozdzielczość Wykresów.
        /// </summary>
        internal static string RozWykresów {
            get {
                return ResourceManager.GetString("RozWykresów", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Średnia Krocząca.
        /// </summary>
        internal static string SredniaKroczaca {
            get {
                return ResourceManager.GetString("SredniaKroczaca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Strona Pierwotna.
        /// </summary>
        internal static string StronaPierwotna {
            get {
                return ResourceManager.GetString("StronaPierwotna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Strona Wtórna.
        /// </summary>
        internal static string StronaWtórna {
            get {
                return ResourceManager.GetString("StronaWtórna", resourceCulture);
            }
        }
        
        internal static string SUM {
            get {
                return ResourceManager.GetString("SUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Suma Wykresów.
        /// </summary>
        internal static string SumaWykresów {
            get {
                return ResourceManager.GetString("SumaWykresów", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Typ Wykresu.
        /// </summary>
        internal static string TypWykresu {
            get {
                return ResourceManager.GetString("TypWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystapił błąd przeliczania.
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wartość Skuteczna.
        /// </summary>
        internal static string WartośćSkuteczna {
            get {
                return ResourceManager.GetString("WartośćSkuteczna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Czynnik Drugi.
        /// </summary>
        internal static string WybierzCzynnikDrugi {
            get {
                return ResourceManager.GetString("WybierzCzynnikDrugi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Czynnik Pierwszy.
        /// </summary>
        internal static string WybierzCzynnikPierwszy {
            get {
                return ResourceManager.GetString("WybierzCzynnikPierwszy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Dzielną.
        /// </summary>
        internal static string WybierzDzielną {
            get {
                return ResourceManager.GetString("WybierzDzielną", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Dzielik.
        /// </summary>
        internal static string WybierzDzielnik {
            get {
                return ResourceManager.GetString("WybierzDzielnik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Numer Harmonicznej.
        /// </summary>
        internal static string WybierzNumerHarmonicznej {
            get {
                return ResourceManager.GetString("WybierzNumerHarmonicznej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Przebieg.
        /// </summary>
        internal static string WybierzPrzebieg {
            get {
                return ResourceManager.GetString("WybierzPrzebieg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Przebieg dla Którego Chcesz Sporządzić Wykres.
        /// </summary>
        internal static string WybierzPrzebiegDlaKtóregoChceszSporządzićWykres {
            get {
                return ResourceManager.GetString("WybierzPrzebiegDlaKtóregoChceszSporządzićWykres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Drugi Przebieg.
        /// </summary>
        internal static string WybierzPrzebiegDrugi {
            get {
                return ResourceManager.GetString("WybierzPrzebiegDrugi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Pierwszy Przebieg.
        /// </summary>
        internal static string WybierzPrzebiegPierwszy {
            get {
                return ResourceManager.GetString("WybierzPrzebiegPierwszy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz Typ Wykresu.
        /// </summary>
        internal static string WybierzTypWykresu {
            get {
                return ResourceManager.GetString("WybierzTypWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykres Złożony.
        /// </summary>
        internal static string WykresZłożony {
            get {
                return ResourceManager.GetString("WykresZłożony", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zalecany zoom: 200%.
        /// </summary>
        internal static string Zalecany {
            get {
                return ResourceManager.GetString("Zalecany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zalecany zoom: 400%.
        /// </summary>
        internal static string Zalecany1 {
            get {
                return ResourceManager.GetString("Zalecany1", resourceCulture);
            }
        }
    }
}
