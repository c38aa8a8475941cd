/*
 * Checks that an IPAddressControl reports an address as valid only when all four fields are
 * filled, and that it raises IPChanged once for each field set.
 */
using Foundation.Windows.Forms;
using Xunit;

namespace Tests.Foundation
{
    public class IPAddressControlTests
    {
        [Fact]
        public void AnAddressIsValidOnlyWithAllFourFieldsAndEachChangeIsReported()
        {
            using (IPAddressControl control = new IPAddressControl())
            {
                int changes = 0;
                control.IPChanged += delegate { changes++; };

                control.SetAddressBytes(new byte[] { 192, 168, 0, 7 });
                Assert.True(control.IsIPAddressValid);
                Assert.Equal(new byte[] { 192, 168, 0, 7 }, control.GetAddressBytes());
                // Setting four bytes counts four changes, one per field.
                Assert.Equal(4, changes);

                control.Clear();
                Assert.False(control.IsIPAddressValid);
                // After Clear the address is invalid and GetAddressBytes gives four zero bytes.
                Assert.Equal(new byte[4], control.GetAddressBytes());
            }
        }
    }
}
