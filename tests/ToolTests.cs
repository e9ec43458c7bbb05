/*
 * Drives the installation-check Windows Forms tool end to end. Each test runs on its own STA
 * thread through runUi. Before the call that opens a dialog, a test arms a WinForms timer with
 * answer, so the dialog is answered from inside its modal loop, whether it was opened by the
 * constructor or by a menu click. Results are then read from labels, menu texts and grid rows by
 * control name. Registry entries and the WMI_STAND_IN_DIR variable are changed and then restored
 * in finally blocks, and the log is read from its length before each step so that only that step's
 * lines are checked.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Installation_Checking_Tool;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Installation Check Tool on the stand-in machine (stubs/run), its dialogs answered from a
    /// timer as a user would answer them.
    /// </summary>
    public class ToolTests
    {
        /// <summary>
        /// Expected reader-check text in Japanese when the chosen reader is not found; several
        /// tests compare against it.
        /// </summary>
        private const string _japaneseFail = "システムに ACR1251DI リーダーを接続してください。";
        /// <summary>
        /// The tool's log sits in the test's base directory, and tests read it by byte offset.
        /// </summary>
        private static readonly string _logFile = AppDomain.CurrentDomain.BaseDirectory + "Installation Check Tool Logs.txt";

        /// <summary>
        /// Runs the body on a UI thread of its own, as the program's Main does.
        /// </summary>
        private static void runUi(Action body)
        {
            // Set on the UI thread and rethrown on the test thread, because an assertion failing
            // inside body would otherwise end only the worker thread.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            // Windows Forms controls and modal dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread that hangs in a dialog does not keep the test process alive.
            thread.IsBackground = true;
            thread.Start();
            // Sixty seconds covers the whole body; if a dialog is never matched by an answer, its
            // modal loop keeps the thread waiting until then.
            bool ended = thread.Join(TimeSpan.FromSeconds(60));
            if (!ended)
            {
                // Close what is left open, so that the next test starts on a clean screen.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.BeginInvoke((Action)form.Close);
                // Waits a little longer for the forms to close, but the test still fails below
                // because ended stays false.
                thread.Join(TimeSpan.FromSeconds(10));
            }
            Assert.True(ended, "the tool is still waiting on a dialog");
            // Capture keeps the original stack trace when the exception is rethrown.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Answers the next open dialog that the answer takes, then stops.
        /// </summary>
        private static void answer(Func<Form, bool> dialog)
        {
            // A WinForms timer ticks on the thread that created it, so this must run on the UI
            // thread before the dialog opens; the ticks are then handled by the dialog's modal
            // loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                // The open forms are copied to a list because an answer may close a form while the
                // loop is still going.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Visible && dialog(form))
                    {
                        // Each armed timer handles only the first dialog it matches, so a later
                        // dialog needs another call to answer.
                        timer.Stop();
                        return;
                    }
            };
            timer.Start();
        }

        /// <summary>
        /// A null model presses Cancel on the reader-selection dialog; any other model is selected
        /// and confirmed with OK. Forms of any other type are left untouched.
        /// </summary>
        private static Func<Form, bool> choose(string model)
        {
            return form =>
            {
                if (!(form is FormSelectReader))
                    return false;
                ((ComboBox)form.Controls["ComboBoxReader"]).SelectedItem = model;
                ((Button)form.Controls[model == null ? "ButtonCancel" : "ButtonOK"]).PerformClick();
                return true;
            };
        }

        private static FormInstallationCheckingTool startWith(string model)
        {
            // Armed before the constructor, because the constructor itself opens the selection
            // dialog.
            answer(choose(model));
            return new FormInstallationCheckingTool();
        }

        private static long logLength()
        {
            // Zero when no log exists yet, so logSince then decodes the whole file.
            return File.Exists(_logFile) ? new FileInfo(_logFile).Length : 0;
        }

        private static string logSince(long length)
        {
            byte[] log = File.ReadAllBytes(_logFile);
            // Decodes only the bytes that were appended after the offset logLength returned.
            return Encoding.UTF8.GetString(log, (int)length, log.Length - (int)length);
        }

        private static string text(Form form, string control)
        {
            // Searches child controls recursively and takes the first match by name.
            return form.Controls.Find(control, true)[0].Text;
        }

        private static ToolStripItem menuItem(Form form, string name)
        {
            // Flattens the top-level menus and their direct drop-down items; Single throws if a
            // name is missing or appears twice, and deeper submenus are not searched.
            return ((MenuStrip)form.Controls["menuStrip1"]).Items.Cast<ToolStripMenuItem>()
                .SelectMany(menu => new[] { menu }.Concat(menu.DropDownItems.Cast<ToolStripItem>())).Single(item => item.Name == name);
        }

        private static void click(Form form, string name)
        {
            menuItem(form, name).PerformClick();
        }

        private static string[][] rows(Form form)
        {
            DataGridView grid = (DataGridView)form.Controls["DataGridViewReaders"];
            // Each row becomes an array of its cell values, for example reader name, firmware and
            // driver version.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray();
        }

        /// <summary>
        /// Shows the form until it closes by itself, as Application.Run does; false if it stays.
        /// </summary>
        private static bool closesByItself(Form form)
        {
            // After ten seconds the timer marks the form through Tag and closes it, so a null Tag
            // afterwards means the form closed on its own.
            System.Windows.Forms.Timer timeout = new System.Windows.Forms.Timer();
            timeout.Interval = 10000;
            timeout.Tick += (s, e) => { timeout.Stop(); form.Tag = "still open"; form.Close(); };
            timeout.Start();
            // Returns once the form closes, whether the tool or the timeout closed it.
            Application.Run(form);
            timeout.Stop();
            return form.Tag == null;
        }

        [Fact]
        public void startUpFindsTheDriverAndChecksTheChosenModel()
        {
            // The user's own uninstall entry, read first, gives its version in another form; the
            // machine's entry still counts.
            const string userEntry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\DrasaNix";
            using (RegistryKey entry = Registry.CurrentUser.CreateSubKey(userEntry))
            {
                entry.SetValue("DisplayName", "DrasaNix Ltd. Unified PC/SC Driver");
                entry.SetValue("DisplayVersion", "4.3.18.0");
            }
            try
            {
                runUi(() =>
                {
                    // Taken before the form is built, because the constructor already runs the
                    // check and writes to the log.
                    long logStart = logLength();
                    using (FormInstallationCheckingTool form = startWith("ACR1251CL"))
                    {
                        Assert.Equal("成功", text(form, "LabelResult"));
                        Assert.Equal(Color.Green, form.Controls["LabelResult"].ForeColor);
                        Assert.Equal("Windows 7 Professional Version 6.1 [ Build 7601 ] Service Pack 1", text(form, "LabelWindowsVersion"));
                        Assert.Equal("DrasaNix Ltd. Unified PC/SC Driver", text(form, "LabelDriverName"));
                        Assert.Equal(@"C:\Windows\System32\drivers", text(form, "LabelDriverPath"));
                        Assert.Equal(new[] { new[] { "ACR1251CL", "ACR1251CL_V1.08", "4.3.18" } }, rows(form));
                        Assert.Equal(_logFile, text(form, "RichTextBoxLogPath"));
                        string entry = logSince(logStart);
                        Assert.Contains("ファームウェア: ACR1251CL_V1.08", entry);
                        Assert.Contains("結果: 成功", entry);
                    }
                });
            }
            finally
            {
                // Removed even when the UI body fails, so other tests see only the machine entry.
                Registry.CurrentUser.DeleteSubKeyTree(userEntry);
            }
        }

        [Fact]
        public void otherModelsAndCancel()
        {
            runUi(() =>
            {
                using (FormInstallationCheckingTool form = startWith("ACR39U"))
                {
                    // Only the contactless models are asked for their firmware.
                    Assert.Equal(new[] { new[] { "ACR39U", "N/A", "4.3.18" } }, rows(form));

                    // Armed before the click, which opens the selection dialog again, so a third
                    // model gets checked.
                    answer(choose("ACR1251DI"));
                    click(form, "selectReaderToolStripMenuItem");
                    Assert.Equal("失敗", text(form, "LabelResult"));
                    Assert.Equal(Color.Red, form.Controls["LabelResult"].ForeColor);
                    Assert.Equal(_japaneseFail, text(form, "LabelReaderCheck"));
                    Assert.Empty(rows(form));

                    // Cancel from the menu keeps the last check on screen.
                    answer(choose(null));
                    // After the cancel, the refresh reruns the check for the last chosen model and
                    // gives the same failure text.
                    click(form, "selectReaderToolStripMenuItem");
                    click(form, "refreshToolStripMenuItem");
                    Assert.Equal(_japaneseFail, text(form, "LabelReaderCheck"));
                }
                // Cancelling at startup leaves no model, and the form then closes itself as soon
                // as it is run.
                Assert.True(closesByItself(startWith(null)));
            });
        }

        [Fact]
        public void refreshRunsTheCheckAgain()
        {
            // Kept so the device list can be put back after this test swaps it.
            string wmi = Environment.GetEnvironmentVariable("WMI_STAND_IN_DIR");
            runUi(() =>
            {
                using (FormInstallationCheckingTool form = startWith("ACR1251CL"))
                {
                    // The ACR1251CL is unplugged: WMI no longer lists its device.
                    string unplugged = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(unplugged);
                    // WMI instances in the file are separated by blank lines; the rewrite drops
                    // every instance that contains PID_2229.
                    File.WriteAllText(Path.Combine(unplugged, "Win32_PnPEntity.txt"),
                        String.Join("\n\n", File.ReadAllText(Path.Combine(wmi, "Win32_PnPEntity.txt")).Split(new[] { "\n\n" }, StringSplitOptions.None)
                            .Where(instance => !instance.Contains("PID_2229"))));
                    // The tool reads the variable during the refresh, so it is restored right
                    // after that click; the second refresh then finds the device again.
                    Environment.SetEnvironmentVariable("WMI_STAND_IN_DIR", unplugged);
                    try
                    {
                        click(form, "refreshToolStripMenuItem");
                    }
                    finally
                    {
                        Environment.SetEnvironmentVariable("WMI_STAND_IN_DIR", wmi);
                    }
                    Assert.Equal("失敗", text(form, "LabelResult"));
                    Assert.Empty(rows(form));
                    click(form, "refreshToolStripMenuItem");
                    Assert.Equal("成功", text(form, "LabelResult"));
                }
            });
        }

        [Fact]
        public void languageRelabelsSavesAndLogs()
        {
            // Reaches the tool's Settings.Default by reflection so that, after each switch, the
            // saved language can be reloaded and checked.
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(FormInstallationCheckingTool).Assembly
                .GetType("Installation_Checking_Tool.Properties.Settings").GetProperty("Default").GetValue(null);
            runUi(() =>
            {
                using (FormInstallationCheckingTool form = startWith("ACR1251DI"))
                {
                    long logStart = logLength();
                    // Switching to English relabels the form, menus and grid headers, reruns the
                    // result in English, saves en-US and writes the result to the log.
                    click(form, "englishToolStripMenuItem");
                    Assert.Equal("Installation Check Tool", form.Text);
                    Assert.Equal(new[] { "Windows Version", "Drivers Installation Check", "Readers Check", "Driver path", "Result", "Log Path: The log is stored in the file:" },
                        new[] { "LabelWV", "LabelDIC", "LabelRC", "LabelDP", "LabelR", "LabelLP" }.Select(label => text(form, label)));
                    Assert.Equal(new[] { "Application", "Select Reader", "Refresh", "Exit", "Language", "English", "Japanese", "About" },
                        new[] { "applicationToolStripMenuItem", "selectReaderToolStripMenuItem", "refreshToolStripMenuItem", "exitToolStripMenuItem",
                            "toolStripMenuItemLanguage", "englishToolStripMenuItem", "japaneseToolStripMenuItem", "aboutToolStripMenuItemAbout" }
                            .Select(item => menuItem(form, item).Text));
                    Assert.Equal(new[] { "Reader Name", "Firmware", "Driver Version" },
                        ((DataGridView)form.Controls["DataGridViewReaders"]).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                    Assert.Equal("Failed", text(form, "LabelResult"));
                    Assert.Equal("Please connect ACR1251DI reader to the system.", text(form, "LabelReaderCheck"));
                    settings.Reload();
                    Assert.Equal("en-US", settings["language"]);
                    Assert.Contains("Result: Failed", logSince(logStart));

                    // Switching back to Japanese relabels the form, saves ja-JP and logs the
                    // result in Japanese.
                    click(form, "japaneseToolStripMenuItem");
                    Assert.Equal("インストール確認ツール", form.Text);
                    Assert.Equal(_japaneseFail, text(form, "LabelReaderCheck"));
                    settings.Reload();
                    Assert.Equal("ja-JP", settings["language"]);
                    Assert.Contains("結果: 失敗", logSince(logStart));
                }
            });
        }

        [Fact]
        public void aboutBoxAndExit()
        {
            runUi(() =>
            {
                // Not disposed here, because closesByItself runs the form and Exit closes it.
                FormInstallationCheckingTool form = startWith("ACR39U");
                string about = null;
                answer(dialog =>
                {
                    if (dialog.GetType().Name != "AboutBox")
                        return false;
                    // Joins the caption with the dialog's control texts, taken in reverse order of
                    // the Controls collection.
                    about = String.Join("|", new[] { dialog.Text }.Concat(dialog.Controls.Cast<Control>().Select(c => c.Text).Reverse()));
                    dialog.Close();
                    return true;
                });
                click(form, "aboutToolStripMenuItemAbout");
                Assert.Equal("バージョン情報 Installation Check Tool|Installation Check Tool|バージョン 1.6.0.0|Copyright © 2024|DrasaNix|OK", about);

                // Exit is clicked only once the form is shown inside Application.Run, so closing
                // it ends that loop.
                form.Shown += (s, e) => click(form, "exitToolStripMenuItem");
                Assert.True(closesByItself(form));
            });
        }

        [Fact]
        public void withoutTheDriverTheToolSaysSoAndCloses()
        {
            string wmi = Environment.GetEnvironmentVariable("WMI_STAND_IN_DIR");
            const string uninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(uninstallPath, true))
            {
                // Single requires exactly one machine uninstall entry; its values are copied
                // before it is deleted so that finally can rebuild it.
                string id = uninstall.GetSubKeyNames().Single();
                RegistryKey entry = uninstall.OpenSubKey(id);
                var values = entry.GetValueNames().ToDictionary(name => name, name => entry.GetValue(name));
                uninstall.DeleteSubKeyTree(id);
                // No signed driver either: a WMI with no instances.
                Environment.SetEnvironmentVariable("WMI_STAND_IN_DIR", Path.GetTempPath() + Path.GetRandomFileName());
                try
                {
                    runUi(() =>
                    {
                        string caption = null;
                        // Other dialogs are confirmed with OK and their caption kept; the
                        // selection dialog fails the test, because without the driver the tool
                        // must stop before asking for a reader.
                        answer(dialog =>
                        {
                            if (dialog is FormSelectReader)
                                throw new Exception("the select dialog opened without the driver");
                            caption = dialog.Text;
                            dialog.DialogResult = DialogResult.OK;
                            return true;
                        });
                        // The message box appears during the constructor, which is why the answer
                        // was armed first.
                        FormInstallationCheckingTool form = new FormInstallationCheckingTool();
                        Assert.Equal("インストール確認ツール", caption);
                        // Once the message is confirmed, the form must close by itself when it is
                        // run.
                        Assert.True(closesByItself(form));
                    });
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WMI_STAND_IN_DIR", wmi);
                    using (RegistryKey restored = uninstall.CreateSubKey(id))
                        foreach (var value in values)
                            restored.SetValue(value.Key, value.Value);
                }
            }
        }
    }
}
