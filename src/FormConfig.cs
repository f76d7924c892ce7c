/*
 * Shows a dialog that loads saved connection settings into text boxes, validates the edited IP,
 * port and export file path on OK, and writes them back through DoMoreConfig, which persists them
 * in an ini file via SourceConfig. Every IP, Port or Password write also rebuilds the
 * DriverStation string from the file, IP, port and password. Cancel closes the dialog without
 * saving anything.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Net;
using TagSourceLibrary.Config;

namespace DoMoreTagProvider
{
    /// <summary>
    /// Configuration form to get the input like IP address, password, port number from user
    /// </summary>
    public partial class FormConfig : Form
    {
        private DoMoreConfig _config;
        private string _messageTitle = "DoMore Tag Integration";  //Message box title

        public FormConfig(string configPath, string source, string language, bool disableOk)
        {
            try 
            {
                InitializeComponent();
                _config = new DoMoreConfig(configPath, source);
                InitializeControls();
                // When disableOk is true the dialog can only be cancelled, so nothing is saved.
                btnOk.Enabled = !disableOk;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::FormConfig", ex);
            } 
        }

        /// <summary>
        /// opens the browse dialog to select the file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_browse_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog.ShowDialog() != DialogResult.OK) return;
                // The chosen file is stored in the form returned by GetAppRelativePath for the
                // config path; IsValidFilePath resolves any non-rooted path by joining ConfigPath,
                // "..\" and the path.
                txtCmore.Text =    SourceConfig.GetAppRelativePath(openFileDialog.FileName, _config.ConfigPath);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::btn_browse_Click", ex);
            }
        }

        /// <summary>
        /// save all the user entered values in required format and close dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // On success IsValidIp also replaces the box text with the parsed address's string
                // form, so the value saved later is that normalised text.
                bool retVal = IsValidIp(txtIp.Text);
                if (retVal==false) { MessageBox.Show("Enter Valid IP", _messageTitle); return; }

                // If password exists but headerport doesn't, default to 28784
                if (txtPasswrd.Text != "" && txtPort.Text=="") _config.Port = 28784;
                // An empty port box skips validation; a failed check returns before anything below
                // is saved, though the default port written on the line above is already stored.
                if (txtPort.Text != "") { retVal=IsValidPort(txtPort.Text); if (retVal == false) { MessageBox.Show("Enter Valid Port Number", _messageTitle); return; } }

                retVal = IsValidFilePath(txtCmore.Text);
                if (retVal == false) { MessageBox.Show("Enter Valid File Path", _messageTitle); return; }
               
                _config.SourceFile = txtCmore.Text;
                // The driver name and file-based communication method are fixed for every
                // configuration saved here.
                _config.DriverName = "DOMOR";
                _config.CommMethod = SourceConfig.CommunicationMethod.File;

                _config.IP = txtIp.Text;
                // int.Parse cannot fail here because IsValidPort has already accepted any
                // non-empty port text.
                if (txtPort.Text.Trim() != "") _config.Port = int.Parse(txtPort.Text);
                // Password is written last, so its UpdateStation call builds DriverStation from
                // the new file, IP and port together.
                _config.Password = txtPasswrd.Text;
                
                // Setting DialogResult to OK tells the caller the settings were saved.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::btn_ok_Click", ex);
            }
        }

        /// <summary>
        /// Initialize the controls with saved values.
        /// </summary>
        private void InitializeControls()
        {
            try { 
                txtIp.Text = _config.IP;
                // Port reads back as 28784 when nothing is stored, so this box is never empty when
                // the dialog opens.
                txtPort.Text = _config.Port.ToString();
                txtPasswrd.Text = _config.Password;
                txtCmore.Text = _config.SourceFile;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::InitializeControls", ex);
            }
        }

        /// <summary>
        /// Checks whether the IP address is Valid or not.
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        private bool IsValidIp(string ipAddress)
        {
            
            try
            {
            IPAddress validIp;
            bool check = IPAddress.TryParse(ipAddress, out validIp);
            if (check)
            {
                txtIp.Text=validIp.ToString();
            }
            return check;

        }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidIp", ex);
            }
        }
        /// <summary>
        /// Checks whether the Port Number is Valid or not
        /// </summary>
        /// <param name="portNumber"></param>
        /// <returns></returns>
        private bool IsValidPort(string portNumber)
        {
            try
            {
            int portNum;
            // Ports 0 through 65535 are accepted; anything non-numeric or outside that range is
            // rejected.
            if (int.TryParse(portNumber, out portNum) && portNum >= 0 && portNum <= 65535)
                return true;
            else return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidPort", ex);
            }
        }

        /// <summary>
        /// validates the file path and name
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsValidFilePath(string path)
        {
            try
            {
                string fullpath = path;

                if (!Path.IsPathRooted(path))
                    fullpath = Path.GetFullPath(_config.ConfigPath + @"..\" + path);

                // An empty path is rejected even if the resolved full path happens to name an
                // existing file.
                if (!string.IsNullOrEmpty(path) && File.Exists(fullpath))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidFilePath", ex);
            }
        }

        /// <summary>
        /// closes the Dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing a modal dialog without setting DialogResult gives the caller Cancel, and
                // no setting has been written.
                Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::btn_cancel_Click", ex);
            }
        }
    }


    /// <summary>
    /// Class to store and read the configuration from ini file.
    /// </summary>
    class DoMoreConfig : SourceConfig
    {
        public DoMoreConfig(string configPath, string sourceName)
            : base(configPath, "AutomationDirect DoMore.ini", sourceName, "CMoreFile")
        {

        }
        /// <summary>
        /// Each setting write is followed at once by UpdateStation, so DriverStation always
        /// reflects the most recent IP, port and password.
        /// </summary>
        protected void WriteSettingAndDriverStation<T>(string setting, T val)
        {
            WriteSetting<T>(setting, val);
            UpdateStation();
        }
        // Driver station will be SOURCEFILE:IP:PORT:PASSWORD
        private void UpdateStation()
        {
            if (Password != "")
                DriverStation = SourceFile + ':' + IP + ':' + Port + ':' + Password;
            else if (Port.ToString() != "" && Password == "") DriverStation = SourceFile + ':' + IP + ':' + Port;

            
        }
        public string IP
        {
            get { return ReadSetting<string>("IP", ""); }
            set { WriteSettingAndDriverStation<string>("IP", value); }
        }

        /// <summary>
        /// When no port is stored, 28784 is returned, the same value btn_ok_Click writes when a
        /// password is given without a port.
        /// </summary>
        public int Port { get { return ReadSetting<int>("Port", 28784); } set { WriteSettingAndDriverStation<int>("Port", value); } }
        /// <summary>
        /// The ini key is spelled "PassWord"; reads and writes both use that exact spelling.
        /// </summary>
        public string Password { get { return ReadSetting<string>("PassWord", ""); } set { WriteSettingAndDriverStation<string>("PassWord", value); } }

    }
}
