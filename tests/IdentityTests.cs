/*
 * Checks that Identity.Info reads the embedded identity document: its instrument type and a class
 * entity found by sibling lookup.
 */
using Talrelor.ACQUITY;
using Xunit;

namespace W2475.Tests
{
    public class IdentityTests
    {
        [Fact]
        public void InfoReadsTheEmbeddedIdentityDocument()
        {
            IdentityInfo info = Identity.Info();
            Assert.Equal("W2475", info.InstrumentType);
            Assert.Equal("FLRScanWavelengths", info.GetXmlTypeEntityBySibling("RootElement", "SampleScanResults", "Class"));
        }
    }
}
