using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PxUtils;
using Updater.Properties;

namespace Updater
{
    /// <summary>
    /// The updater's progress window. InitUpdater reads the modules (Config.xml, or the nine
    /// module fields); StartUpdate shows the window and runs the update on a worker thread: the
    /// server install folders from the update server, then this workstation's folder from the
    /// server folder. When it ends, errors are shown, the exit code is kept and the message loop
    /// ends.
    /// </summary>
    public class UpdaterUI : Form
    {
        /// <summary>Exit codes: done (or nothing to update), failed, cancelled by the user, and
        /// updates found but, as asked, not installed.</summary>
        public const int ExitDone = 0, ExitFailed = 1, ExitCancelled = 2, ExitUpdatesFound = 3;

        private AutoUpdater _updater;
        private bool _updateServer = true;
        private bool _updateStation = true;
        private int _exitCode = ExitFailed;
        private Label _message;
        private ProgressBar _progress;

        public UpdaterUI()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            _message = new Label { Location = new Point(12, 70), Size = new Size(396, 36), BackColor = Color.Transparent };
            _progress = new ProgressBar { Location = new Point(12, 110), Size = new Size(396, 20) };
            Controls.Add(_message);
            Controls.Add(_progress);
            ClientSize = new Size(420, 142);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackgroundImage = Resources.background;
            BackgroundImageLayout = ImageLayout.Stretch;
            Icon = Resources.updateIcon;
            Text = Resources.app_name;
        }

        /// <summary>
        /// Updates the server install folders and this workstation with the modules of Config.xml.
        /// </summary>
        public bool InitUpdater()
        {
            return Init(CultureInfo.CurrentUICulture, updater => updater.ReadConfig());
        }

        /// <summary>
        /// As InitUpdater(), for the part the mode names: "-s" the workstation, "-S" the server,
        /// "-Ss" both.
        /// </summary>
        public bool InitUpdater(string mode)
        {
            _updateStation = mode == "-s" || mode == "-Ss";
            _updateServer = mode == "-S" || mode == "-Ss";
            if (!_updateStation && !_updateServer)
            {
                MessageBox.Show("AutoUpdater.exe [-s | -S | -Ss] [download only: true | false]", Resources.UpdaterUI_Alert);
                return false;
            }
            return InitUpdater();
        }

        /// <summary>
        /// Updates the one module the nine fields give: update server, user, password, file list,
        /// download folder, install folder, required (true or false), description, language.
        /// </summary>
        public bool InitUpdater(string[] args)
        {
            return Init(CultureInfo.CreateSpecificCulture(args[8]), updater =>
            {
                updater.SetModule(args[0], args[1], args[2], args[3], args[4], args[5], Convert.ToBoolean(args[6]), args[7], args[8]);
                return true;
            });
        }

        private bool Init(CultureInfo culture, Func<AutoUpdater, bool> readModules)
        {
            // AutoUpdater takes its thread culture from the resources' culture.
            Resources.Culture = culture;
            try
            {
                _updater = new AutoUpdater();
                if (readModules(_updater))
                    return true;
                MessageBox.Show(Resources.error + ": " + Resources.Config_xml, Resources.UpdaterUI_Alert);
            }
            catch (Exception ex)
            {
                Utils.LogMessage(Resources.AutoUpdaterError, ex.ToString());
                MessageBox.Show(ex.Message, Resources.UpdaterUI_Alert);
            }
            _exitCode = ExitFailed;
            return false;
        }

        public void StartUpdate()
        {
            StartUpdate(false);
        }

        /// <summary>
        /// Shows the window and starts the update. With downloadOnly the update files lists are
        /// fetched and compared, and nothing is installed: the exit code says whether updates were
        /// found.
        /// </summary>
        public void StartUpdate(bool downloadOnly)
        {
            _updater.UpdateProgress += OnUpdateProgress;
            Show();
            Thread worker = new Thread(() => RunUpdate(downloadOnly)) { IsBackground = true, CurrentCulture = Resources.Culture, CurrentUICulture = Resources.Culture };
            worker.Start();
        }

        public int GetExitCode()
        {
            return _exitCode;
        }

        private void RunUpdate(bool downloadOnly)
        {
            int exitCode = ExitDone;
            string error = null;
            try
            {
                if (_updateServer && _updater.CheckServerForUpdates())
                {
                    if (downloadOnly)
                        exitCode = ExitUpdatesFound;
                    else if ((DialogResult)Invoke(new Func<DialogResult>(() => MessageBox.Show(this, Resources.UpdaterUI_Update_Msg, Resources.UpdaterUI_Info, MessageBoxButtons.YesNo))) == DialogResult.Yes)
                        _updater.UpdateAllServerModules();
                    else
                        exitCode = ExitCancelled;
                }
                if (exitCode == ExitDone && _updateStation && _updater.CheckStationForUpdates())
                {
                    if (downloadOnly)
                        exitCode = ExitUpdatesFound;
                    else
                        _updater.UpdateAllStationModules();
                }
                if (exitCode == ExitDone)
                    _updater.CleanUp();
            }
            catch (Exception ex)
            {
                Utils.LogMessage(Resources.AutoUpdaterError, ex.ToString());
                exitCode = ExitFailed;
                error = ex.Message;
                try
                {
                    _updater.Restore();
                }
                catch (Exception restoreError)
                {
                    Utils.LogMessage(Resources.AutoUpdaterError, restoreError.ToString());
                    error += Environment.NewLine + restoreError.Message;
                }
            }
            BeginInvoke(new Action(() => Finish(exitCode, error)));
        }

        private void OnUpdateProgress(object sender, UpdateProgressEventArgs args)
        {
            BeginInvoke(new Action(() =>
            {
                _message.Text = args.message;
                _progress.Maximum = Math.Max(args.fileCount, 1);
                _progress.Value = Math.Min(Math.Max(args.fileIndex, 0), _progress.Maximum);
            }));
        }

        private void Finish(int exitCode, string error)
        {
            if (error != null)
                MessageBox.Show(this, error, Resources.UpdaterUI_Alert, MessageBoxButtons.OK, MessageBoxIcon.Error);
            _exitCode = exitCode;
            Close();
            Application.Exit();
        }
    }
}
