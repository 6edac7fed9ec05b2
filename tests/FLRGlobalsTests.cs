/*
 * Checks FLRGlobals' static readers against the status document of a published detector, and its
 * IsAvailable and RoleName lookups against the configuration W2475FormManager sets up. The first
 * test sets wavelengths and a switch, loads StatusXml once, and passes the root element to each
 * reader. It then edits that same element in place to drive the parsing paths and the failures.
 * The second test shows both lookups giving false and empty until the form manager initializes the
 * detector's id, then following its idle and exclusive state, and keeping their last values once
 * the detector is withdrawn.
 */
using System;
using System.Xml;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace W2475.Tests
{
    public class FLRGlobalsTests
    {
        [Fact]
        public void StaticReadersReadAW2475StatusDocument()
        {
            RemoteW2475 remote = TestHost.Publish();
            // The idle wait comes before the setters because the state reader is expected to give
            // the idle text.
            TestHost.WaitUntilIdle(remote);
            // 349.6 and 450.4 come back as 350 and 450, so the channel reader gives whole numbers.
            remote.SetExcitationWavelength(349.6f, FLRChannel.ChannelA);
            remote.SetEmissionWavelength(450.4f, FLRChannel.ChannelA);
            remote.SetSwitchState(FLRSwitches.Switch1, true);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(remote.StatusXml);
            XmlElement s = doc.DocumentElement;

            Channel a = FLRGlobals.ChannelA(s);
            Assert.Equal("350", a.excitationWavelength);
            Assert.Equal("450", a.emissionWavelength);
            // Values the test does not set are compared with the document's own text.
            Assert.Equal(s["ChannelA"]["Emission"].InnerText, a.emission);
            Assert.Equal(s["ChannelA"]["ReferenceEnergy"].InnerText, a.referenceEnergy);
            Assert.Equal("0", FLRGlobals.ChannelD(s).excitationWavelength);
            Assert.Equal(TestHost.ShippedIcs("tSystemState", "SystemStateIdle_1"), FLRGlobals.StatusState(s));
            Assert.False(FLRGlobals.IsInitializing(s));
            Assert.Equal(TestHost.ShippedIcs("tLampState", "LampOff_0"), FLRGlobals.LampState(s));
            Assert.Equal(TestHost.ShippedIcs("tFunction", "Fid_None_0"), FLRGlobals.Function(s));
            Assert.Equal(TestHost.ShippedIcs("tFilterPosition", "FilterPositionNone_0"), FLRGlobals.FilterPositionText(s));
            Assert.Equal("", FLRGlobals.Alarm(s));
            Assert.Equal(s["LampHoursThreshold"].InnerText, FLRGlobals.LampHoursThreshold(s));

            // Switches: the core table's on text; inputs: boolean text in any case.
            Assert.True(FLRGlobals.Switch1On(s));
            Assert.False(FLRGlobals.Switch2On(s));
            Assert.False(FLRGlobals.LampInputOn(s));
            s["AutoZeroInputState"].InnerText = "TRUE";
            Assert.True(FLRGlobals.AutoZeroInputOn(s));
            // The switch table's on text is not boolean text, so parsing this input throws
            // FormatException.
            s["RemoteInputState"].InnerText = TestHost.ShippedIcs("tSwitchState", "SwitchState_1", true);
            Assert.Throws<FormatException>(() => FLRGlobals.RemoteInputOn(s));

            // W2475 reads Gain, not the ACQ-FLR PmtGain.
            s["PmtGain"].InnerText = "99";
            Assert.Equal(s["Gain"].InnerText, FLRGlobals.Gain(s));

            s["State"].InnerText = TestHost.ShippedIcs("tSystemState", "SystemStateInitializing_0");
            Assert.True(FLRGlobals.IsInitializing(s));
            s["ChannelB"]["ExcitationWavelength"].InnerText = "n/a";
            // A non-numeric wavelength makes the channel reader throw FormatException, so it
            // parses the field instead of copying it.
            Assert.Throws<FormatException>(() => FLRGlobals.ChannelB(s));
            s.RemoveChild(s["LampHours"]);
            // With the element removed the reader throws NullReferenceException, because it does
            // not guard a missing element.
            Assert.Throws<NullReferenceException>(() => FLRGlobals.LampHours(s));
        }

        [Fact]
        public void IsAvailableAndRoleNameFollowTheConfiguration()
        {
            Assert.False(FLRGlobals.IsAvailable(null));
            Assert.Equal("", FLRGlobals.RoleName(""));
            RemoteW2475 remote = TestHost.Publish();
            // Only the first status is awaited, and a role name set on the detector is not seen
            // until the form manager has run.
            TestHost.WaitFor(() => remote.StatusState.Length > 0);
            string id = remote.Name;
            remote.RoleName = "FLR A";
            Assert.False(FLRGlobals.IsAvailable(id));
            Assert.Equal("", FLRGlobals.RoleName(id));

            // The form manager creates the configuration's FLRGlobals.
            new W2475FormManager().Initialize(id, null, null, null);
            Assert.Equal("FLR A", FLRGlobals.RoleName(id));
            Assert.True(remote.IsInitializing);
            Assert.False(FLRGlobals.IsAvailable(id));
            // Availability turns true once initialization ends, and an exclusive hold turns it
            // false again.
            TestHost.WaitFor(() => FLRGlobals.IsAvailable(id));
            Assert.True(remote.IsIdle);
            sbyte granted;
            remote.RequestExclusive(out granted);
            Assert.False(FLRGlobals.IsAvailable(id));

            // Once the detector is withdrawn, the last values stay.
            InstrumentServer.Publish(id, null);
            remote.ReleaseExclusive();
            remote.RoleName = "FLR B";
            Assert.False(FLRGlobals.IsAvailable(id));
            Assert.Equal("FLR A", FLRGlobals.RoleName(id));
        }
    }
}
