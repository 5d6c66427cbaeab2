using System;
using System.IO;
using System.Threading;
using Xunit;

namespace AmazonCheck.Tests
{
    public class SoftUpdateCheckTests
    {
        // The update check reads the first line at VersionTextUrl (App.config points it at Version.txt here).
        [Fact]
        public void ReportsTheVersionReadFromTheConfiguredFile()
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Version.txt"), "0.79\nリリースノート\n");
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            AmazonCheckOption option = new AmazonCheckOption();
            SoftUpdateCheckedEventArgs checkedArgs = null;
            ManualResetEvent done = new ManualResetEvent(false);

            option.SoftUpdateCheck((sender, e) => { checkedArgs = e; done.Set(); });

            Assert.True(done.WaitOne(20000));
            Assert.Null(checkedArgs.Error);
            Assert.Equal("0.79", checkedArgs.Version);
            Assert.Equal("0.79", option.UpdateCheckVersion);
        }
    }
}
