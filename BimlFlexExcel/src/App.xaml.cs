using System.Windows;

using ActiproSoftware.Windows.Themes;

using BimlFlexExcel.Managers;

namespace BimlFlexExcel
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public class App : Application
    {
        private bool _contentLoaded;

        public App()
        {
            InitializeComponent();
        }

        public static void EnsureApplicationResources()
        {
            if (Current == null)
            {
                // Create the application instance. 

                // The Application.ResourceAssembly must be set to the current executing assembly

                App app = new();
                app.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                // Needed to ensure resource loading from the current executing assembly.
                ResourceAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            }
        }

        /// <summary>
        ///     Event handler to setup the application wide controls theme metro light
        /// </summary>
        /// <param name="e">A <see cref="StartupEventArgs" /> object that contains data about the run-time STARTUP event.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            ThemeManager.BeginUpdate();
            try
            {
                ThemesMetroThemeCatalog.Register();
                ThemeManager.AreNativeThemesEnabled = true;
                ThemeManager.CurrentTheme = ThemeName.MetroLight.ToString();
            }
            finally
            {
                ThemeManager.EndUpdate();
            }

            base.OnStartup(e);
        }

        /// <summary>
        ///     InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            System.Uri resourceLocater = new("/BimlFlexAddin;component/app.xaml", System.UriKind.Relative);

            LoadComponent(this, resourceLocater);
        }
    }
}
