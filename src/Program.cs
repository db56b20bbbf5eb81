/*
 * Starts the Windows Forms application and holds its shared state in static fields. Main reads the
 * registration name and serial number from user settings, falls back to a current-user registry
 * key when either is missing or too short, and builds the global Registration from them. It then
 * registers a handler that saves settings on exit and runs the main form. The other helpers build
 * display strings from assembly metadata, and GetApplicationTitle reads g_Registration, so it
 * needs Main to have run first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using puzzle_generator.Properties;
using System.Resources;

namespace puzzle_generator
{
    static class Program
    {
        public static PuzzleBase g_Puzzle;
        /// <summary>
        /// Assigned in Main before the main form is created; GetApplicationTitle dereferences it,
        /// so it must be set by then.
        /// </summary>
        public static Registration g_Registration;
        public static PuzzleType g_PuzzleType;
        /// <summary>
        /// Assigned in Main just before Application.Run, so it refers to the form that drives the
        /// message loop.
        /// </summary>
        public static FormMain g_FormMain;

        //------------------------------------------------------------------------------------------
        public static string GetApplicationName()
        {
            return Application.ProductName;
        }

        //------------------------------------------------------------------------------------------
        public static string GetApplicationDescription()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The query casts each found attribute; FirstOrDefault yields null when the assembly
            // has no description attribute, and that case returns an empty string.
            var attributes = from a in assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)
                             let da = a as AssemblyDescriptionAttribute
                             select da;
            AssemblyDescriptionAttribute adesc = attributes.FirstOrDefault();
            if (adesc == null)
            {
                return string.Empty;
            }
            return adesc.Description;
        }

        //------------------------------------------------------------------------------------------
        public static string GetAssemblyVersion()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version ver = assembly.GetName().Version;
            return ver.ToString();
        }

        //------------------------------------------------------------------------------------------
        public static string GetApplicationVersion()
        {
            // The Version constructor throws if ProductVersion is not a parseable version string.
            Version ver = new Version(Application.ProductVersion);

            return ( ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString() );
        }

        //------------------------------------------------------------------------------------------
        public static string GetApplicationCopyright()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            var attributes = from a in assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)
                             let da = a as AssemblyCopyrightAttribute
                             select da;
            AssemblyCopyrightAttribute acr = attributes.FirstOrDefault();
            if (acr == null)
            {
                return string.Empty;
            }
            return acr.Copyright;
        }

        //------------------------------------------------------------------------------------------
        public static string GetApplicationTitle()
        {
            // The registration-type suffix is kept only for an invalid registration, giving a
            // title such as "Name 1.4.2 (suffix)"; a valid one gives "Name 1.4.2".
            string s = " (" + strings.RegistrationType + ")";
            if (g_Registration.Valid)
            {
                s = "";
            }
            return Program.GetApplicationName() + " " + Program.GetApplicationVersion() + s;
        }

        //------------------------------------------------------------------------------------------
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Persists all user settings, including any registration values copied in from the
            // registry at startup.
            Settings.Default.Save();
        }

        //------------------------------------------------------------------------------------------
        [STAThread]
        static void Main()
        {
            // Registrierungsdaten aus den Settings holen
            string nNameArg = Settings.Default.RegistrationName;
            // A null value, or one of at most one character, for either setting triggers the
            // registry fallback below.
            string nSnArg = Settings.Default.RegistrationSerialNumber;

            // Wenn was fehlt, dann diese aus der Registry holen
            if (nNameArg == null || nSnArg == null || nNameArg.Length <= 1 || nSnArg.Length <= 1)
            {
                // Jetzt aus der Registry holen
                try
                {
                    // If the key is absent, OpenSubKey returns null and the following GetValue
                    // call throws, which the catch below turns into empty strings.
                    RegistryKey nKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Welvimex\Puzzle-Generator");
                    nNameArg = (string)nKey.GetValue("RegistrationName");
                    nSnArg = (string)nKey.GetValue("RegistrationSerialNumber");

                    // Damit auch einmal erstellt wird !!!
                    Settings.Default.RegistrationName = nNameArg;
                    // Copying the values into settings lets the exit handler save them, so later
                    // starts find them in settings.
                    Settings.Default.RegistrationSerialNumber = nSnArg;
                }
                catch (Exception)
                {
                    // Zur Sicherheit setzen wir leer aus, damit später immer das Registration-Objekt validiert werden kann.
                    nNameArg = "";
                    // Empty strings ensure Registration always receives non-null values after a
                    // failed registry read.
                    nSnArg = "";
                }

            }

            // Registrierungsobjekt mit den ermittelten Daten erzeugen
            g_Registration = new Registration(nNameArg, nSnArg);

            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Eine Event für das Speichern der Setting bei Beendigung vom Programm anmelden
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            // Das Formular erzeugen
            g_FormMain = new FormMain();

            // und öffnen
            Application.Run(g_FormMain);
        }
    }
}
