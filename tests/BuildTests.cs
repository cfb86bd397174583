using Xunit;

namespace OneTouchPhoto.Tests
{
    public class BuildTests
    {
        [Fact]
        public void FormBuildsWithItsControls()
        {
            TestApp.NewRoot();
            using (FrmMain frm = new FrmMain())
            {
                Assert.NotNull(TestApp.Get(frm, "pbMain"));
                Assert.EndsWith("1-TouchPhoto.ini", (string)TestApp.Get(frm, "strIniPath"));
            }
        }
    }
}
