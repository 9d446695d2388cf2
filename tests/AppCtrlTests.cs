/*
 * Runs the program's startup by hand and checks the language the top menu shows. Each test points
 * XDG_CONFIG_HOME at its own temporary folder, builds an AppControl and a TopMenu, and stores both
 * in Program's static fields through reflection. Dispose closes the menu, restores the variable
 * and removes the folder, so a settings file written by one test reaches neither another test nor
 * the user's own folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AppCtrl;
using AppSetingInfoFile;
using Xunit;

namespace Tests
{
    // The program's start as Program.Main joins it (AppControl, then TopMenu), and the language.
    public class AppCtrlTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each test instance its own folder. The constructor never creates it, so
        /// Dispose checks that it exists before deleting it.
        /// </summary>
        private readonly string _config = Path.Combine(Path.GetTempPath(), "appctrl-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private TopMenu _top;

        public AppCtrlTests()
        {
            // The settings file lives under the application-data folder; keep it out of the user's.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
        }

        public void Dispose()
        {
            if (_top != null) _top.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            if (Directory.Exists(_config)) Directory.Delete(_config, true);
        }

        /// <summary>
        /// mainCtrl is stored before the TopMenu is built, and topMenu before the form is shown.
        /// DoEvents lets the shown form handle its pending messages before the test reads its
        /// controls.
        /// </summary>
        private AppControl Start()
        {
            Type program = typeof(AppControl).Assembly.GetType("AppCtrl.Program");
            var ctrl = new AppControl();
            program.GetField("mainCtrl").SetValue(null, ctrl);
            _top = new TopMenu();
            program.GetField("topMenu").SetValue(null, _top);
            _top.Show();
            Application.DoEvents();
            return ctrl;
        }

        // The icon's name label takes its text from the language table when the pointer enters it.
        private string IconName()
        {
            var icon = (Control)typeof(TopMenu).GetField("icon1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_top);
            // OnMouseEnter is protected, so it is invoked through reflection to raise MouseEnter
            // without a real pointer.
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(icon, new object[] { EventArgs.Empty });
            return ((Label)typeof(TopMenu).GetField("icon1_name", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_top)).Text;
        }

        [Fact]
        public void StartShowsTheTopMenuInTheLanguageTheSettingsName()
        {
            // The path resolves under the folder named by XDG_CONFIG_HOME, here _config. Saving
            // languageType 1 before Start means the menu is expected to come up in that language's
            // table.
            new AppInfoReadWrite("/ProjectorCalib/appinfo.config").AppInfoSaveXML(new AppInfo { languageType = 1 });
            AppControl ctrl = Start();
            Assert.True(_top.Visible);
            Assert.Equal(1, ctrl.languageType);
            Assert.Equal("校正", IconName());
        }

        [Fact]
        public void FirstStartUsesDefaultsAndSetLanguageSwitchesTable()
        {
            AppControl ctrl = Start();
            // With no settings file, defaults apply: port 20554 and the default language, whose
            // icon text is Calibration.
            Assert.Equal(20554, ctrl.portNum);
            Assert.Equal("Calibration", IconName());
            ctrl.languageType = 1;
            // setLanguage is called after languageType changes, and rm is then expected to give
            // the language 1 text for str_icon1.
            ctrl.setLanguage();
            Assert.Equal("校正", ctrl.rm.GetString("str_icon1"));
        }
    }
}
