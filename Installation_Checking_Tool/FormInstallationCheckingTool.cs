/*
 * Checks whether the vendor's smart-card reader driver and a chosen reader are installed, and
 * shows the result in a localized window. The constructor localizes the form, looks for the driver
 * in three uninstall registry keys and then through WMI, and, when one is found, asks for a reader
 * in a modal dialog. Each display pass reads the Windows version and maps the chosen reader name
 * to a USB product id. It keeps only the attached PC/SC readers with that id, reads their firmware
 * and driver versions, fills the grid and appends a record to a log file. Form fields carry state
 * between these steps, so they must run in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices.ComTypes;
using System.Security.AccessControl;
using Ralnono.Readers.Pcsc;

namespace Installation_Checking_Tool
{
    public partial class FormInstallationCheckingTool : Form
    {
        /// <summary>
        /// Supplies every UI string, so it must exist before switchLanguage runs.
        /// </summary>
        private ResourceManager _resManager;
        /// <summary>
        /// Culture passed to every resource lookup and to the dialogs; switchLanguage sets it from
        /// whichever language menu item is checked.
        /// </summary>
        private CultureInfo _culInfo;

        /// <summary>
        /// Last reader dialog shown; displayDriverReaderInformation reads its SelectedReader, so a
        /// dialog must have been shown before any display pass.
        /// </summary>
        private FormSelectReader _selectReader;
        /// <summary>
        /// PC/SC access object used to list readers and read firmware; it is replaced after a
        /// reader is chosen and after each firmware read.
        /// </summary>
        private Acr1251U_Acr39U _acr1251U_Acr39u;


        /// <summary>
        /// Attached readers whose product id matched, rebuilt by each listReaders call; its count
        /// decides success or failure.
        /// </summary>
        private List<string> readerList;
        private ReaderDriverDetails _readerDriverDetails;
        /// <summary>
        /// Rows for the grid and the log; createLogs reads this list, so getReaderDetails must have
        /// set it before a log is written.
        /// </summary>
        private List<ReaderDriverDetails> _readerDriverDetailsList;

        private DateTime _supportedVersionDate = new DateTime(2015, 11, 12);
        /// <summary>
        /// Lowest accepted driver version; a driver counts as installed when its version compares
        /// equal to or above this.
        /// </summary>
        private string _supportedDriverVersion = "4.1.2.0";
        private Version _supportedVersion;
        /// <summary>
        /// Product id the attached readers must match; filterReader sets it and leaves it unchanged
        /// when the reader name carries none of its markers.
        /// </summary>
        private string _supportedPID = "";

        /// <summary>
        /// Driver name shown on the form, set when a driver check succeeds.
        /// </summary>
        private string _driverName = "";
        /// <summary>
        /// Name of the reader chosen in the dialog; it keeps the previous value when the dialog
        /// returns no selection.
        /// </summary>
        private string _selectedReader = "";

        /// <summary>
        /// Result of the last display pass; switchLanguage uses it to redraw the result text in the
        /// new language.
        /// </summary>
        private bool isSuccess = false;

        public FormInstallationCheckingTool()
        {
            try
            {
                InitializeComponent();

                // Japanese is the starting language, so switchLanguage below picks the ja culture.
                englishToolStripMenuItem.Checked = false;
                japaneseToolStripMenuItem.Checked = true;

                _culInfo =
                    CultureInfo.CreateSpecificCulture("ja");

                // Created before switchLanguage, which reads every string from it.
                _resManager =
                   new System.Resources.ResourceManager("Installation_Checking_Tool.Resource.Res",
                   typeof(FormInstallationCheckingTool).Assembly);

                // With isSuccess still false and no reader chosen, this first shows the failure
                // result and a connect prompt with an empty reader name.
                switchLanguage();

                _acr1251U_Acr39u = new Acr1251U_Acr39U();

                // The reader dialog is offered only when a driver at or above the minimum version
                // is found.
                if (isDriverInstalled())
                {
                    if (showFormSelectReader() == DialogResult.Cancel)
                    {
                        // Close is deferred to the Load event, so the form closes as soon as it
                        // would first be shown rather than staying open with no reader.
                        this.Load += (s, e) => Close();
                    }
                }
                else
                {
                    MessageBox.Show(_resManager.GetString("No_driver", _culInfo),
                        _resManager.GetString("Installation_check_tool", _culInfo));
                    // The same deferred close follows the message saying no driver was found.
                    this.Load += (s, e) => Close();
                }
            }
            catch (Exception ex)
            {
                // Any startup exception also closes the form on Load; the handler is attached
                // before the message is shown.
                this.Load += (s, e) => Close();
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Lets the user pick another reader; on OK the display is redone.
        /// </summary>
        private void selectReaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showFormSelectReader();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reruns the whole check with the last selected reader without reopening the dialog.
            displayDriverReaderInformation();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutToolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            // The dialog gets the current culture and is disposed once its modal display ends.
            AboutBox aboutBox = new AboutBox(_culInfo);
            aboutBox.ShowDialog();
            aboutBox.Dispose();
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            japaneseToolStripMenuItem.Checked = false;
            englishToolStripMenuItem.Checked = true;
            // The choice is saved to user settings; the culture itself comes from the checked menu
            // item in switchLanguage.
            Installation_Checking_Tool.Properties.Settings.Default.language = "en-US";
            Installation_Checking_Tool.Properties.Settings.Default.Save();
            switchLanguage();
            // A new log record is appended with the relabelled captions, and the log path is shown
            // again.
            RichTextBoxLogPath.Text = createLogs();
        }

        private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            englishToolStripMenuItem.Checked = false;
            japaneseToolStripMenuItem.Checked = true;
            Installation_Checking_Tool.Properties.Settings.Default.language = "ja-JP";
            Installation_Checking_Tool.Properties.Settings.Default.Save();
            switchLanguage();
            // Same steps as the English handler, saving ja-JP instead.
            RichTextBoxLogPath.Text = createLogs();
        }


        private DialogResult showFormSelectReader()
        {
            // The previous dialog is disposed before a new one replaces it, so only one is held at
            // a time.
            _selectReader?.Dispose();
            _selectReader = new FormSelectReader(_culInfo);
            DialogResult selectResult = _selectReader.ShowDialog();

            if (selectResult == DialogResult.OK)
            {
                // A fresh PC/SC object is created before the display pass so the new reader list
                // is read through it.
                _acr1251U_Acr39u = new Acr1251U_Acr39U();
                displayDriverReaderInformation();
            }

            // The result goes back to the constructor, which closes the form on Cancel.
            return selectResult;
        }

        /// <summary>
        /// Returns true when an installed copy of the vendor's unified driver is at or above
        /// _supportedDriverVersion, and records its name in _driverName. It scans the current-user
        /// uninstall key, then the machine key, then the machine's 32-bit view, and stops at the
        /// first acceptable entry. If none passes, it falls back to searchForDriver. Any exception,
        /// such as a failed registry or WMI read, turns into false.
        /// </summary>
        private bool isDriverInstalled()
        {
            // Parsed here and reused by searchForDriver, so this method must run before that one.
            _supportedVersion = new Version(_supportedDriverVersion);

            try
            {
                string keyString = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

                // Open the key.
                using (RegistryKey masterKey = Registry.CurrentUser.OpenSubKey(keyString))
                {

                    // A missing uninstall key is skipped and the next one is searched.
                    if (masterKey != null)
                    {
                        string[] productKeys = masterKey.GetSubKeyNames();

                        for (int i = 0; i < productKeys.Length; i++)
                        {
                            string subKey = productKeys[i];
                            using (RegistryKey currentKey = masterKey.OpenSubKey(subKey))
                            {
                                if (currentKey.GetValue("DisplayName") != null)
                                {
                                    if (currentKey.GetValue("DisplayName").ToString().Contains("DrasaNix Ltd. Unified PC/SC Driver"))
                                    {
                                        if (currentKey.GetValue("DisplayVersion") != null)
                                        {
                                            string[] str = currentKey.GetValue("DisplayVersion").ToString().Split(' ');
                                            if (str.Length < 2 || !Version.TryParse(str[1], out Version installedVersion))
                                                continue;
                                            int versionResult2 = _supportedVersion.CompareTo(installedVersion);

                                            if (versionResult2 == 0 || versionResult2 < 0)
                                            {
                                                // The display name is kept from the vendor's
                                                // driver name onward.
                                                _driverName = currentKey.GetValue("DisplayName").ToString().Substring(currentKey.GetValue("DisplayName").ToString().IndexOf("DrasaNix Ltd. Unified PC/SC Driver"));
                                                return true;
                                            }

                                            // When the registry version is too old, the version
                                            // reported by the installed PnP driver is tried
                                            // instead; without one the entry is skipped.
                                            if (!Version.TryParse(getReaderDriverVersion(), out Version pnpDriverVersion))
                                                continue;
                                            // Passes when the PnP driver version is equal or
                                            // newer, even though this registry entry's own version
                                            // was older.
                                            int versionResult3 = _supportedVersion.CompareTo(pnpDriverVersion);

                                            if (versionResult3 == 0 || versionResult3 < 0)
                                            {
                                                _driverName = currentKey.GetValue("DisplayName").ToString().Substring(currentKey.GetValue("DisplayName").ToString().IndexOf("DrasaNix Ltd. Unified PC/SC Driver"));
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Same search as above, in the machine-wide uninstall key.
                using (RegistryKey machineKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
                {

                    if (machineKey != null)
                    {
                        string[] productKeys = machineKey.GetSubKeyNames();

                        for (int i = 0; i < productKeys.Length; i++)
                        {
                            string subKey = productKeys[i];
                            using (RegistryKey currentKey = machineKey.OpenSubKey(subKey))
                            {
                                if (currentKey.GetValue("DisplayName") != null)
                                {
                                    if (currentKey.GetValue("DisplayName").ToString().Contains("DrasaNix Ltd. Unified PC/SC Driver"))
                                    {
                                        if (currentKey.GetValue("DisplayVersion") != null)
                                        {
                                            string[] str = currentKey.GetValue("DisplayVersion").ToString().Split(' ');
                                            if (str.Length < 2 || !Version.TryParse(str[1], out Version installedVersion))
                                                continue;
                                            int versionResult2 = _supportedVersion.CompareTo(installedVersion);

                                            if (versionResult2 == 0 || versionResult2 < 0)
                                            {
                                                _driverName = currentKey.GetValue("DisplayName").ToString().Substring(currentKey.GetValue("DisplayName").ToString().IndexOf("DrasaNix Ltd. Unified PC/SC Driver"));
                                                return true;
                                            }

                                            if (!Version.TryParse(getReaderDriverVersion(), out Version pnpDriverVersion))
                                                continue;
                                            int versionResult3 = _supportedVersion.CompareTo(pnpDriverVersion);

                                            if (versionResult3 == 0 || versionResult3 < 0)
                                            {
                                                _driverName = currentKey.GetValue("DisplayName").ToString().Substring(currentKey.GetValue("DisplayName").ToString().IndexOf("DrasaNix Ltd. Unified PC/SC Driver"));

                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }



                // 32bit
                using (RegistryKey machineKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"))
                {

                    if (machineKey != null)
                    {
                        string[] productKeys = machineKey.GetSubKeyNames();

                        for (int i = 0; i < productKeys.Length; i++)
                        {
                            string subKey = productKeys[i];
                            using (RegistryKey currentKey = machineKey.OpenSubKey(subKey))
                            {
                                if (currentKey.GetValue("DisplayName") != null)
                                {
                                    if (currentKey.GetValue("DisplayName").ToString().Contains("DrasaNix Ltd. Unified PC/SC Driver"))
                                    {
                                        if (currentKey.GetValue("DisplayVersion") != null)
                                        {
                                            string[] str = currentKey.GetValue("DisplayVersion").ToString().Split(' ');
                                            if (str.Length < 2 || !Version.TryParse(str[1], out Version installedVersion))
                                                continue;
                                            int versionResult2 = _supportedVersion.CompareTo(installedVersion);

                                            if (versionResult2 == 0 || versionResult2 < 0)
                                            {
                                                _driverName = currentKey.GetValue("DisplayName").ToString().Substring(currentKey.GetValue("DisplayName").ToString().IndexOf("DrasaNix Ltd. Unified PC/SC Driver"));
                                                return true;
                                            }

                                            if (!Version.TryParse(getReaderDriverVersion(), out Version pnpDriverVersion))
                                                continue;
                                            int versionResult3 = _supportedVersion.CompareTo(pnpDriverVersion);

                                            if (versionResult3 == 0 || versionResult3 < 0)
                                            {
                                                // This hive trims a fixed 25 characters instead of
                                                // searching for the driver name, so the shown name
                                                // can differ from the other two hives.
                                                _driverName = currentKey.GetValue("DisplayName").ToString().Substring(25);

                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Reached only when no uninstall entry matched, or every match was below the
                // minimum version or gave no version that could be read.
                return searchForDriver();
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Queries WMI for every signed PnP driver and returns true at the first one whose
        /// manufacturer contains the vendor name and whose version is at least the minimum. It
        /// builds _driverName from those two fields. An entry without a manufacturer is compared as
        /// an empty string and never matches. It needs _supportedVersion, which isDriverInstalled
        /// sets.
        /// </summary>
        private bool searchForDriver()
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("Select * from Win32_PnPSignedDriver");
            ManagementObjectCollection col = searcher.Get();

            // check installed drivers for RALNONO drivers
            foreach (ManagementObject result in col)
            {
                var Manufacturer = "";
                var DriverVersion = "";

                if (result["Manufacturer"] != null)
                    Manufacturer = result["Manufacturer"].ToString();
                if (result["DriverVersion"] != null)
                    DriverVersion = result["DriverVersion"].ToString();

                // Contains is case-sensitive, so a manufacturer written in another letter case is
                // not matched.
                if (Manufacturer.Contains("DrasaNix"))
                {
                    // A matching driver with no DriverVersion is skipped.
                    if (!Version.TryParse(DriverVersion, out Version installedVersion))
                        continue;
                    int versionResult2 = _supportedVersion.CompareTo(installedVersion);

                    if (versionResult2 == 0 || versionResult2 < 0)
                    {
                        _driverName = Manufacturer + " Unified PC/SC Driver " + DriverVersion;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the DriverVersion of the vendor's signed PnP driver for the registry fallback.
        /// Each matching entry overwrites the result, so when there are several the last one
        /// enumerated wins. With none it returns the empty string, which the caller's TryParse
        /// rejects.
        /// </summary>
        private string getReaderDriverVersion()
        {
            string version = "";

            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("Select * from Win32_PnPSignedDriver");
            ManagementObjectCollection col = searcher.Get();

            // check installed drivers for RALNONO drivers
            foreach (ManagementObject result in col)
            {
                var Manufacturer = "";
                var DriverVersion = "";

                if (result["Manufacturer"] != null)
                    Manufacturer = result["Manufacturer"].ToString();

                if (Manufacturer.Contains("DrasaNix"))
                {
                    if (result["DriverVersion"] != null)
                    {
                        DriverVersion = result["DriverVersion"].ToString();
                        version = DriverVersion;
                    }
                }
            }

            return version;
        }


        /// <summary>
        /// Runs one full check and redraws the form. The steps are ordered: filterReader sets
        /// _supportedPID before listReaders filters by it, and listReaders builds readerList before
        /// the success test reads its count. getReaderDetails fills the details list before
        /// createLogs writes it out.
        /// </summary>
        private void displayDriverReaderInformation()
        {
            getWindowsVersion();

            if (_selectReader.SelectedReader != null)
            {
                _selectedReader = _selectReader.SelectedReader;
            }

            // filterReader returns its argument unchanged; it is called for its side effect of
            // setting _supportedPID.
            listReaders(filterReader(_selectedReader));

            // These are set after listReaders, so they overwrite the blanking its catch block
            // does.
            LabelDriverName.Text = _driverName;
            LabelDriverPath.Text = getDriverPath();

            // Success means at least one attached reader had the expected product id.
            if (readerList.Count > 0)
            {
                isSuccess = true;
                LabelReaderCheck.Text = "";
                displayResult(1, _resManager.GetString("Result_success", _culInfo));
            }
            else
            {
                isSuccess = false;
                LabelReaderCheck.Text = _resManager.GetString("Please_connect", _culInfo) +
                    " " + _selectedReader + " " +
                    _resManager.GetString("Reader_to_system", _culInfo);
                displayResult(2, _resManager.GetString("Result_fail", _culInfo));
            }

            // Runs in both branches; with an empty list the grid is left with no rows.
            getReaderDetails(readerList);

            // The log is written last so it records the labels and rows just set.
            RichTextBoxLogPath.Text = createLogs();
        }

        /// <summary>
        /// Builds one line from the Windows NT CurrentVersion registry key. Each missing value
        /// becomes an empty string, and a missing key leaves all four empty. For example, product
        /// P, version 6.3, build 19045 and no CSDVersion give "P Version 6.3 [ Build 19045 ] ".
        /// </summary>
        private void getWindowsVersion()
        {
            string ProductName = "";
            string VersionNum = "";
            string BuildNum = "";
            string Edition = "";

            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
            object value;

            if (key != null)
            {
                value = key.GetValue("ProductName");
                if (value != null)
                {
                    ProductName = value.ToString();
                }

                value = key.GetValue("CurrentVersion");
                if (value != null)
                {
                    VersionNum = value.ToString();
                }

                value = key.GetValue("CurrentBuildNumber");
                if (value != null)
                {
                    BuildNum = value.ToString();
                }

                value = key.GetValue("CSDVersion");
                if (value != null)
                {
                    Edition = value.ToString();
                }
                key.Close();
            }

            LabelWindowsVersion.Text = ProductName + " Version " + VersionNum + " [ Build " + BuildNum + " ] " + Edition;
        }


        /// <summary>
        /// Fills readerList with the PC/SC readers whose USB product id, found through getPid,
        /// equals _supportedPID. When _supportedPID is still empty, it equals the empty id getPid
        /// returns for a reader it cannot match, so such readers are kept. A PcscException from
        /// listing shows the failure and connect prompt.
        /// </summary>
        private void listReaders(string selectedReader)
        {
            string pid = "";
            try
            {
                // The list is replaced first, so a listing failure still leaves an empty list for
                // the caller's count test.
                readerList = new List<string>();

                // readers detected by the driver
                string[] usbReaders = _acr1251U_Acr39u.getReaderList();

                // filter the reader list
                for (int i = 0; i < usbReaders.Length; i++)
                {
                    string reader = usbReaders[i];

                    // Get reader PID
                    pid = getPid(reader);

                    if (_supportedPID.Equals(pid))
                    {
                        readerList.Add(reader);
                    }
                }
            }
            catch (PcscException)
            {
                LabelDriverName.Text = "";
                LabelDriverPath.Text = "";

                isSuccess = false;
                LabelReaderCheck.Text = _resManager.GetString("Please_connect", _culInfo) +
                    " " + selectedReader + " " +
                    _resManager.GetString("Reader_to_system", _culInfo);

                displayResult(2, _resManager.GetString("Result_fail", _culInfo));
            }
        }

        /// <summary>
        /// Picks the product id from the first model marker the selected name contains, checked in
        /// this order; a name matching none keeps the previous id.
        /// </summary>
        private string filterReader(string selectedReader)
        {
            if (selectedReader.Contains("ACR39"))
            {
                _supportedPID = "B100";
            }
            else if (selectedReader.Contains("ACR1251CL"))
            {
                _supportedPID = "2229";
            }
            else if (selectedReader.Contains("ACR1251DI"))
            {
                _supportedPID = "221B";
            }

            return selectedReader;
        }


        /// <summary>
        /// Builds one row per matched reader from the selected name, the firmware read over PC/SC
        /// and the driver version reported for that reader, then shows the rows. Any exception
        /// clears the grid, but the rows built so far stay in _readerDriverDetailsList, and
        /// createLogs writes those.
        /// </summary>
        private void getReaderDetails(List<string> readerList)
        {
            try
            {
                _readerDriverDetailsList = new List<ReaderDriverDetails>();

                foreach (string reader in readerList)
                {
                    _readerDriverDetails = new ReaderDriverDetails();
                    // Each row shows the name chosen in the dialog rather than the PC/SC reader
                    // name.
                    _readerDriverDetails.readerName = _selectedReader;
                    _readerDriverDetails.firmwareVersion = getFirmwareVersion(reader);
                    _readerDriverDetails.driverVersion = getDriverDetails(reader);
                    _readerDriverDetailsList.Add(_readerDriverDetails);
                }

                updateDataGrid(_readerDriverDetailsList);
            }
            catch (PcscException)
            {
                DataGridViewReaders.Rows.Clear();
            }
            catch (Exception)
            {
                DataGridViewReaders.Rows.Clear();
            }

        }

        /// <summary>
        /// Returns the driver version reported for the reader, or an empty string when no details
        /// come back or a PcscException is thrown.
        /// </summary>
        private string getDriverDetails(string readerName)
        {
            DriverDetails driverDetails;
            string ver = "";
            try
            {
                driverDetails = PcscHelper.getDriverDetails(readerName);
                if (driverDetails != null) ver = driverDetails.version;
            }
            catch (PcscException)
            {

            }

            return ver;

        }

        /// <summary>
        /// Maps a PC/SC reader name to the four-character product id of its device. It strips the
        /// name, then walks each WMI device of one device class. For each device it follows the
        /// Driver value to the class registry key and compares that key's IFDName with the stripped
        /// name. For a match it takes the four characters after "PID_" in the device id. Later
        /// matches overwrite earlier ones, and no match returns an empty string.
        /// </summary>
        private string getPid(string readerName)
        {
            RegistryKey rKey;
            string[] nameParts;
            string sInstance = "", DriverDescription = "", hID = "", PIDreader = "", SanitizedReaderName = "";

            // Strips the vendor word and a trailing numeric index, e.g. "RALNONO ACR39U 0" becomes
            // "ACR39U", to match the IFDName value.
            SanitizedReaderName = readerName.Replace("RALNONO", "").TrimStart(' ').TrimEnd(' ');
            nameParts = SanitizedReaderName.Split(' ');

            int tryparseResult;

            // The last word is dropped only when there is more than one word and it parses as an
            // integer, so a single-word name is kept whole.
            if (nameParts.Length > 1)
            {
                if (int.TryParse(nameParts[nameParts.Length - 1], out tryparseResult))
                {
                    nameParts = nameParts.Take(nameParts.Length - 1).ToArray();
                    SanitizedReaderName = String.Join(" ", nameParts).Trim(' ');
                }
            }

            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher(@"\root\cimv2",
                "SELECT * FROM Win32_PnPEntity WHERE ClassGuid = '{50DD5230-BA8A-11D1-BF5D-0000F805F530}'");
            ManagementObjectCollection objCollection = searcher.Get();

            foreach (ManagementObject queryObj in objCollection)
            {
                // Each device's Enum registry key gives its class instance through the Driver
                // value.
                rKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Enum\{0}", queryObj["DeviceID"].ToString()));
                sInstance = rKey.GetValue("Driver", "").ToString();
                rKey.Close();
                rKey = Registry.LocalMachine.OpenSubKey(string.Format(@"SYSTEM\ControlSet001\Control\Class\{0}", sInstance));
                // A missing IFDName reads as "Not Found", which is never equal to the stripped
                // name, so that device is skipped.
                DriverDescription = rKey.GetValue("IFDName", "Not Found").ToString();
                rKey.Close();

                if (DriverDescription != SanitizedReaderName) continue;

                hID = queryObj["deviceid"].ToString();
                PIDreader = hID.Substring(hID.IndexOf("PID_") + 4).Substring(0, 4);

            }

            return PIDreader;
        }

        /// <summary>
        /// Reads firmware only for the two product ids that support it; other readers get "N/A".
        /// The reader is opened in direct mode, and bytes 5 through 19 of the reply are decoded as
        /// 15 ASCII characters. The connection is then closed and the PC/SC object replaced through
        /// reset. On any exception the connection is closed and an empty string is returned.
        /// </summary>
        private string getFirmwareVersion(string readerName)
        {
            string firmwareVersion = "";

            try
            {
                if (_supportedPID.Contains("2229") || _supportedPID.Contains("221B"))
                {
                    _acr1251U_Acr39u.readerName = readerName;
                    _acr1251U_Acr39u.connectDirect();
                    byte[] atr = _acr1251U_Acr39u.getAcr1251UFirmwareVersion();
                    firmwareVersion = Encoding.ASCII.GetString(atr, 5, 15);
                    _acr1251U_Acr39u.disconnect();
                    reset();

                } else
                {
                    firmwareVersion = "N/A";
                }

            }
            catch (PcscException)
            {
                _acr1251U_Acr39u.disconnect();
            }
            catch (Exception)
            {
                _acr1251U_Acr39u.disconnect();
            }

            return firmwareVersion;
        }

        /// <summary>
        /// Returns a fixed folder string wherever the driver was found.
        /// </summary>
        private string getDriverPath()
        {
            return @"C:\Windows\System32\drivers";
        }


        /// <summary>
        /// Clears the grid and refills it with one row per entry, in the column order name,
        /// firmware, driver version.
        /// </summary>
        private void updateDataGrid(List<ReaderDriverDetails> readerDriverDetailsList)
        {
            DataGridViewReaders.Rows.Clear();

            foreach (ReaderDriverDetails rdd in readerDriverDetailsList)
            {
                DataGridViewReaders.Rows.Add(
                    rdd.readerName,
                    rdd.firmwareVersion,
                    rdd.driverVersion
                    );
            }
        }

        /// <summary>
        /// Type 0 sets the empty color, which makes the label follow its parent's text color. Type
        /// 1 is green, 2 is red, and any other value leaves the color unchanged. The text is set in
        /// every case.
        /// </summary>
        private void displayResult(int type, string message)
        {
            switch (type)
            {
                case 0:
                    LabelResult.ForeColor = new Color();
                    break;
                case 1:
                    LabelResult.ForeColor = Color.Green;
                    break;
                case 2:
                    LabelResult.ForeColor = Color.Red;
                    break;
            }

            LabelResult.Text = message;
        }

        /// <summary>
        /// Appends one record to a text file in the application's base directory and returns that
        /// full path for the log box. The record holds a timestamp, the Windows version, the driver
        /// name, each reader row or the connect prompt when there are none, and the result, all
        /// under the current captions. A missing file is created and written fresh, and an existing
        /// one is appended to, so every refresh and language switch adds a record.
        /// _readerDriverDetailsList must already be set.
        /// </summary>
        private string createLogs()
        {
            string baseDirectory = System.AppDomain.CurrentDomain.BaseDirectory +
                    "Installation Check Tool Logs.txt";

            if (!File.Exists(baseDirectory))
            {

                using (FileStream createNewFile = File.Create(baseDirectory))
                {
                }

                // Opened without append, which writes over the empty file just created.
                TextWriter fileWrite = new StreamWriter(baseDirectory);
                fileWrite.WriteLine("**************************************************************************************");
                fileWrite.WriteLine();
                fileWrite.WriteLine(DateTime.Now.ToString());
                fileWrite.WriteLine();
                fileWrite.Write(LabelWV.Text + ": ");
                fileWrite.WriteLine(LabelWindowsVersion.Text);
                fileWrite.WriteLine();
                fileWrite.Write(LabelDIC.Text + ": ");
                fileWrite.WriteLine(LabelDriverName.Text);
                fileWrite.WriteLine();
                fileWrite.Write(LabelRC.Text + ": ");

                if (_readerDriverDetailsList.Count > 0)
                {
                    fileWrite.WriteLine();
                    fileWrite.WriteLine();
                    foreach (ReaderDriverDetails rdd in _readerDriverDetailsList)
                    {
                        fileWrite.Write("\t" + ColumnReaderName.HeaderText + ": ");
                        fileWrite.WriteLine(rdd.readerName);
                        fileWrite.WriteLine();
                        fileWrite.Write("\t" + ColumnFirmware.HeaderText + ": ");
                        fileWrite.WriteLine(rdd.firmwareVersion);
                        fileWrite.WriteLine();
                        fileWrite.Write("\t" + ColumnDriver.HeaderText + ": ");
                        fileWrite.WriteLine(rdd.driverVersion);
                        fileWrite.WriteLine();
                        fileWrite.WriteLine();
                    }

                }
                else
                {
                    fileWrite.Write(LabelReaderCheck.Text);
                    fileWrite.WriteLine();
                    fileWrite.WriteLine();
                }

                fileWrite.Write(LabelR.Text + ": ");
                fileWrite.WriteLine(LabelResult.Text);
                fileWrite.WriteLine();
                fileWrite.WriteLine("**************************************************************************************");
                fileWrite.Close();


            }
            else
            {
                if (File.Exists(baseDirectory))
                {
                    // The second argument opens the file for appending, so earlier records are
                    // kept.
                    TextWriter fileWrite = new StreamWriter(baseDirectory, true);
                    fileWrite.WriteLine("**************************************************************************************");
                    fileWrite.WriteLine();
                    fileWrite.WriteLine(DateTime.Now.ToString());
                    fileWrite.WriteLine();
                    fileWrite.Write(LabelWV.Text + ": ");
                    fileWrite.WriteLine(LabelWindowsVersion.Text);
                    fileWrite.WriteLine();
                    fileWrite.Write(LabelDIC.Text + ": ");
                    fileWrite.WriteLine(LabelDriverName.Text);
                    fileWrite.WriteLine();
                    fileWrite.Write(LabelRC.Text + ": ");

                    if (_readerDriverDetailsList.Count > 0)
                    {
                        fileWrite.WriteLine();
                        fileWrite.WriteLine();
                        foreach (ReaderDriverDetails rdd in _readerDriverDetailsList)
                        {
                            fileWrite.Write("\t" + ColumnReaderName.HeaderText + ": ");
                            fileWrite.WriteLine(rdd.readerName);
                            fileWrite.WriteLine();
                            fileWrite.Write("\t" + ColumnFirmware.HeaderText + ": ");
                            fileWrite.WriteLine(rdd.firmwareVersion);
                            fileWrite.WriteLine();
                            fileWrite.Write("\t" + ColumnDriver.HeaderText + ": ");
                            fileWrite.WriteLine(rdd.driverVersion);
                            fileWrite.WriteLine();
                            fileWrite.WriteLine();
                        }

                    }
                    else
                    {
                        fileWrite.Write(LabelReaderCheck.Text);
                        fileWrite.WriteLine();
                        fileWrite.WriteLine();
                    }

                    fileWrite.Write(LabelR.Text + ": ");
                    fileWrite.WriteLine(LabelResult.Text);
                    fileWrite.WriteLine();
                    fileWrite.WriteLine("**************************************************************************************");
                    fileWrite.Close();
                }
            }

            return baseDirectory;

        }

        /// <summary>
        /// Replaces the PC/SC object after a firmware read. If creating it fails, the error is
        /// ignored and the previous object stays in place.
        /// </summary>
        private void reset()
        {
            try
            {
                _acr1251U_Acr39u = new Acr1251U_Acr39U();
            }
            catch (PcscException)
            {
                ;
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Sets _culInfo from the checked language item, testing English first; with neither item
        /// checked the culture is unchanged. It then reloads every menu, label and column caption
        /// and redraws the result from isSuccess. The connect prompt is rebuilt only on failure; on
        /// success LabelReaderCheck keeps its current text.
        /// </summary>
        private void switchLanguage()
        {
            if (englishToolStripMenuItem.Checked)
            {
                _culInfo =
                    CultureInfo.CreateSpecificCulture("en");
            }
            else if (japaneseToolStripMenuItem.Checked)
            {
                _culInfo =
                    CultureInfo.CreateSpecificCulture("ja");
            }

            this.Text =
                _resManager.GetString("Form_title",
                    _culInfo);
            applicationToolStripMenuItem.Text =
                _resManager.GetString("Application",
                    _culInfo);
            toolStripMenuItemLanguage.Text =
                _resManager.GetString("Language",
                    _culInfo);
            aboutToolStripMenuItemAbout.Text =
                _resManager.GetString("About",
                    _culInfo);
            selectReaderToolStripMenuItem.Text =
                _resManager.GetString("Select_reader",
                    _culInfo);
            refreshToolStripMenuItem.Text =
                _resManager.GetString("Refresh",
                    _culInfo);
            exitToolStripMenuItem.Text =
                _resManager.GetString("Exit",
                    _culInfo);
            englishToolStripMenuItem.Text =
                _resManager.GetString("English",
                    _culInfo);
            japaneseToolStripMenuItem.Text =
                _resManager.GetString("Japanese",
                    _culInfo);

            LabelWV.Text = _resManager.GetString("Windows_version",
                    _culInfo);
            LabelDIC.Text = _resManager.GetString("Driver_check",
                    _culInfo);
            LabelRC.Text = _resManager.GetString("Reader_check",
                    _culInfo);
            LabelDP.Text = _resManager.GetString("Driver_path",
                    _culInfo);
            LabelR.Text = _resManager.GetString("Result",
                    _culInfo);
            LabelLP.Text = _resManager.GetString("Log_path",
                    _culInfo);

            ColumnReaderName.HeaderText = _resManager.GetString("Reader_name",
                    _culInfo);
            ColumnFirmware.HeaderText = _resManager.GetString("Firmware",
                    _culInfo);
            ColumnDriver.HeaderText = _resManager.GetString("Driver_version",
                    _culInfo);

            if (isSuccess)
            {
                displayResult(1, _resManager.GetString("Result_success", _culInfo));
            }
            else
            {
                LabelReaderCheck.Text = _resManager.GetString("Please_connect", _culInfo) +
                    " " + _selectedReader + " " +
                    _resManager.GetString("Reader_to_system", _culInfo);
                displayResult(2, _resManager.GetString("Result_fail", _culInfo));
            }
        }

    }
}
