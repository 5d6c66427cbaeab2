using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AmazonCheck.Tests
{
    // TaskForm sets AmazonSearchManager's state: not at the same time as the other tests that use the manager.
    [Collection("AmazonSearchManager")]
    public class OptionDialogTests
    {
        // Tray menu > Option, change the search count, OK: TaskForm's PropertyChanged handler passes it to the search manager.
        [Fact]
        public void OkInTrayOptionDialogSetsSearchManagerMaxSearchCount()
        {
            RunOnUiThread(() =>
            {
                string optionFile = AmazonCheckOption.OptionFile;
                string backup = File.Exists(optionFile) ? File.ReadAllText(optionFile) : null;
                int maxSearchCount = AmazonSearchManager.Instance.MaxSearchCount;
                bool adultFilter = AmazonSearchManager.Instance.AdultFilter;
                SynchronizationContext synchronizingObject = AmazonSearchManager.Instance.SynchronizingObject;
                TaskForm task = null;
                try
                {
                    // the tray window alone, without the main window
                    AmazonCheckOption start = new AmazonCheckOption();
                    start.MainForm = false;
                    start.MaxSearchCount = 500;
                    start.Save(optionFile);

                    task = new TaskForm();
                    task.Show();
                    Assert.Equal(500, AmazonSearchManager.Instance.MaxSearchCount);

                    ToolStripMenuItem optionMenu = (ToolStripMenuItem)typeof(TaskForm)
                        .GetField("toolStripMenuItem_Option", BindingFlags.Instance | BindingFlags.NonPublic)
                        .GetValue(task);
                    InDialog(() => optionMenu.PerformClick(), dialog =>
                    {
                        Find<NumericUpDown>(dialog, "numericUpDown_MaxSearchCount").Value = 123;
                        Find<Button>(dialog, "button_OK").PerformClick();
                    });

                    Assert.Equal(123, AmazonSearchManager.Instance.MaxSearchCount);
                }
                finally
                {
                    if (task != null)
                    {
                        task.Dispose();
                    }
                    AmazonSearchManager.Instance.MaxSearchCount = maxSearchCount;
                    AmazonSearchManager.Instance.AdultFilter = adultFilter;
                    AmazonSearchManager.Instance.SynchronizingObject = synchronizingObject;
                    if (backup != null)
                    {
                        File.WriteAllText(optionFile, backup);
                    }
                    else
                    {
                        File.Delete(optionFile);
                    }
                }
            });
        }

        // Cancel leaves the option as it was and raises no PropertyChanged.
        [Fact]
        public void CancelChangesNothing()
        {
            RunOnUiThread(() =>
            {
                AmazonCheckOption option = new AmazonCheckOption();
                int changes = 0;
                option.PropertyChanged += (sender, e) => { changes++; };

                InDialog(() => option.ShowDialog(null), dialog =>
                {
                    Find<NumericUpDown>(dialog, "numericUpDown_MaxSearchCount").Value = 123;
                    Find<CheckBox>(dialog, "checkBox_AdultFilter").Checked = true;
                    Find<Button>(dialog, "button_Cancel").PerformClick();
                });

                Assert.Equal(1000, option.MaxSearchCount);
                Assert.False(option.AdultFilter);
                Assert.Equal(0, changes);
            });
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Runs show, which opens the OptionDialog modally, and acts on the dialog inside its message loop.
        static void InDialog(Action show, Action<OptionDialog> act)
        {
            bool acted = false;
            Exception error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                OptionDialog dialog = Application.OpenForms.OfType<OptionDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                acted = true;
                try
                {
                    act(dialog);
                }
                catch (Exception ex)
                {
                    error = ex;
                    dialog.Close();
                }
            };
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                timer.Dispose();
            }
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
            Assert.True(acted, "no OptionDialog was shown");
        }

        static void RunOnUiThread(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the dialog did not close");
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }
    }
}
