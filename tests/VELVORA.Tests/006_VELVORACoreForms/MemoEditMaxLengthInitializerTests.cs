using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Initializer;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A memo editor limited to a length refuses a change that makes its text longer, and takes
    /// changes that keep it within the length.
    /// </summary>
    public class MemoEditMaxLengthInitializerTests
    {
        [Fact]
        public void APasteBeyondTheLimitIsRefused()
        {
            using (var memo = new MemoEdit())
            {
                new MemoEditMaxLengthInitializer(memo, 10);
                memo.EditValue = "Lager";

                memo.EditValue = "Lager Nord Halle 3";

                Assert.Equal("Lager", memo.EditValue);
            }
        }
    }
}
