using System;
using ELSAVIO.Common;
using Microsoft.Win32;
using Xunit;

namespace Common.Tests
{
    /// <summary>CNet64BitComActivator: the surrogate entries of a registered 32-bit class.</summary>
    public class ComActivatorTests
    {
        public ComActivatorTests()
        {
            _ = Install.CommonUserPath;
        }

        [Fact]
        public void DeActivateRemovesTheAppIDAndReportsSuccess()
        {
            string clsid = Guid.NewGuid().ToString("B"), progId = "Tests.Surrogate" + clsid.Substring(1, 8);
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId + @"\CLSID"))
                key.SetValue("", clsid);
            Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid).Close();
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"AppID\" + clsid))
                key.SetValue("DllSurrogate", "");

            // On Windows HKCR\AppID is the local machine's SOFTWARE\Classes\AppID, so the local
            // machine key is gone with the tree DeActivate deletes; Mono's registry never had it.
            Assert.True(CNet64BitComActivator.DeActivate(progId));
            Assert.Null(Registry.ClassesRoot.OpenSubKey(@"AppID\" + clsid));
        }
    }
}
