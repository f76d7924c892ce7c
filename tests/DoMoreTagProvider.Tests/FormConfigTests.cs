/*
 * Drives FormConfig as the host would, but non-modally: it fills the text boxes by control name,
 * presses the buttons with PerformClick, and then reads the saved settings back. The readback goes
 * through TagsSource and through a second dialog on the same folder. Both tests take their config
 * folder from TagsSourceTests.NewConfigPath, so "export.txt" names a real file in the project
 * folder.
 */
using System.IO;
using System.Windows.Forms;
using DoMoreTagProvider;
using TagSourceLibrary;
using Xunit;

namespace DoMoreTagProvider.Tests
{
    /// <summary>Configuring the source through FormConfig as the host shows it (needs a display).</summary>
    public class FormConfigTests
    {
        /// <summary>
        /// Show is used rather than ShowDialog so the test keeps running and can work the controls;
        /// the caller disposes the form.
        /// </summary>
        private static FormConfig Show(string configPath)
        {
            FormConfig form = new FormConfig(configPath, "Src", "en", false);
            form.Show();
            return form;
        }

        private static Control Find(Form form, string name)
        {
            // The search includes nested controls; if no control has the name, indexing the empty
            // array throws.
            return form.Controls.Find(name, true)[0];
        }

        private static void Fill(Form form, string ip, string port, string password, string file)
        {
            Find(form, "txtIp").Text = ip;
            Find(form, "txtPort").Text = port;
            Find(form, "txtPasswrd").Text = password;
            Find(form, "txtCmore").Text = file;
        }

        [Fact]
        public void OkSavesWhatTagsSourceAndTheDialogReadBack()
        {
            string configPath = TagsSourceTests.NewConfigPath();
            using (FormConfig form = Show(configPath))
            {
                // With nothing saved yet, the port box shows this default.
                Assert.Equal("28784", Find(form, "txtPort").Text);
                // The leading zeros in the address are expected to be dropped on save, since the
                // station read back below holds 127.0.0.1.
                Fill(form, "127.000.0.1", "502", "pw", "export.txt");
                ((Button)Find(form, "btnOk")).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            TagsSource source = new TagsSource { ConfigPath = configPath, SourceName = "Src" };
            ISourceConfig config = source.Config;
            Assert.Equal("DOMOR", config.DriverName);
            // The station joins file, IP address, port and password with ':'.
            Assert.Equal("export.txt:127.0.0.1:502:pw", config.DriverStation);
            // That is 15 tags: two heap items, ten Temps elements, Message and two nicknames, as
            // TagsSourceTests lists them.
            Assert.Equal(15, source.RequestTags().Length);

            using (FormConfig form = Show(configPath))
            {
                Assert.Equal(new[] { "127.0.0.1", "502", "pw", "export.txt" },
                    new[] { Find(form, "txtIp").Text, Find(form, "txtPort").Text, Find(form, "txtPasswrd").Text, Find(form, "txtCmore").Text });
            }
        }

        [Fact]
        public void CancelSavesNothing()
        {
            string configPath = TagsSourceTests.NewConfigPath();
            using (FormConfig form = Show(configPath))
            {
                Fill(form, "127.0.0.1", "502", "pw", "export.txt");
                ((Button)Find(form, "btnCancel")).PerformClick();
                Assert.False(form.Visible);
            }

            // After Cancel, not even the INI file exists.
            Assert.False(File.Exists(configPath + "AutomationDirect DoMore.ini"));
        }
    }
}
