/*
 * Checks the upload and download paths that differ by device family. Each test connects a TestDtm,
 * sets offline values, downloads, overwrites some of them locally, uploads and expects the
 * device's values back. PatchingChannel from DeviceTypeCheckTests either patches a response to
 * plant a device value or only records requests, to show which commands a download sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyraRel.HartDevice.Dtm.Shared;
using Fdt;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The family-specific reads and writes of upload and download: MPC/MSP linearisation, MSP user alarms and device
    /// variables, MPT tables and the MPT cold-junction split.
    /// </summary>
    public class FamilyMappingTests
    {
        [Theory]
        [InlineData("Mpc3")]
        [InlineData("Msp1")]
        public void LinearisationTableGoesToTheDeviceAndComesBack(string type)
        {
            var dtm = new TestDtm(type);
            dtm.Connect();
            // 21 points, numbered 0 to 20: X runs 0, 5 … 100 and Y runs 100 down to 80.
            for (int i = 0; i < 21; i++)
            {
                dtm.SetOffline("LinearX_" + i, i * 5f);
                dtm.SetOffline("LinearY_" + i, 100f - i);
            }

            dtm.Download();
            // After these values are overwritten, the upload must restore X_7 = 7 × 5 = 35 and
            // Y_20 = 100 − 20 = 80, compared to three decimal places.
            dtm.SetOffline("LinearX_7", 0f);
            dtm.SetOffline("LinearY_20", 0f);
            dtm.Upload();

            Assert.Equal(35f, (float)dtm.Offline("LinearX_7"), 3);
            Assert.Equal(80f, (float)dtm.Offline("LinearY_20"), 3);
            // The transmitter answers every table read, so nothing is logged about missing responses.
            Assert.DoesNotContain(dtm.Component.Logger.Entries, e => e.Contains("Not enough responses"));
        }

        [Fact]
        public void MspUserAlarmsAndDeviceVariablesGoToTheDeviceAndComeBack()
        {
            var dtm = new TestDtm("Msp1");
            dtm.Connect();
            dtm.SetOffline("UserAlarm3", true);
            dtm.SetOffline("UserUpperLimit3", 12.5f);
            dtm.SetOffline("UserLowerLimit3", -1f);
            dtm.SetOffline("Hysteresis3", 0.5f);
            dtm.SetOffline("DeviceVariableDamping2", 0.75f);

            // Download, then clear four of the values locally so that the upload has to restore
            // them.
            dtm.Download();
            dtm.SetOffline("UserAlarm3", false);
            dtm.SetOffline("UserUpperLimit3", 0f);
            dtm.SetOffline("Hysteresis3", 0f);
            dtm.SetOffline("DeviceVariableDamping2", 0f);
            dtm.Upload();

            Assert.Equal(true, dtm.Offline("UserAlarm3"));
            Assert.Equal(12.5f, dtm.Offline("UserUpperLimit3"));
            Assert.Equal(-1f, dtm.Offline("UserLowerLimit3"));
            Assert.Equal(0.5f, dtm.Offline("Hysteresis3"));
            Assert.Equal(0.75f, dtm.Offline("DeviceVariableDamping2"));
        }

        [Fact]
        public void MspDeviceVariableMaximumGoesToTheOfflineDataset()
        {
            var dtm = new TestDtm("Msp1");
            // Every command 54 response gets 7.5 written as a float at offset 5, and variables 0
            // and 7 alike take it into the offline dataset.
            dtm.Component.CommunicationChannel = new DeviceTypeCheckTests.PatchingChannel(dtm.Channel, 54, data => Conversion.SetFloat(7.5f, data, 5));
            dtm.Connect();

            dtm.Upload();

            Assert.Equal(7.5f, dtm.Offline("DeviceVariableMax0"));
            Assert.Equal(7.5f, dtm.Offline("DeviceVariableMax7"));
        }

        [Fact]
        public void MptOutputTableIsReadWhenTheInputTableIsEmpty()
        {
            var dtm = new TestDtm("Mpt5");
            dtm.Connect();
            // Three output rows, with X 10, 20, 30 and Y 4, 5, 6, so row 2 must come back as 30
            // and 6.
            dtm.SetOffline("OutputTableNumbOfRecords", 3);
            for (int i = 0; i < 3; i++)
            {
                dtm.SetOffline("LinearX_" + i, 10f * (i + 1));
                dtm.SetOffline("LinearY_" + i, 4f + i);
            }

            // The dataset is saved before Download, because the next test shows that an unsaved
            // record count keeps the table from being written.
            dtm.Model.SaveOfflineDatasetWithTransaction();
            dtm.Download();
            dtm.SetOffline("OutputTableNumbOfRecords", 0);
            dtm.SetOffline("LinearX_2", 0f);
            dtm.Upload();

            // The upload restores the record count and rows 0 to 2. Only those rows of the output
            // table are editable, and the rows of the empty input table are not.
            Assert.Equal(3, dtm.Offline("OutputTableNumbOfRecords"));
            Assert.Equal(0, dtm.Offline("InputTableNumbOfRecords"));
            Assert.Equal(30f, (float)dtm.Offline("LinearX_2"), 3);
            Assert.Equal(6f, (float)dtm.Offline("LinearY_2"), 3);
            Assert.True(dtm.Editable("LinearX_2"));
            Assert.False(dtm.Editable("LinearX_3"));
            Assert.False(dtm.Editable("InputLinearX_0"));
        }

        [Fact]
        public void MptTableWithUnsavedRecordCountIsNotWritten()
        {
            var dtm = new TestDtm("Mpt5");
            // With command -1 the channel only records requests; the null patch would run only for
            // a response numbered -1.
            var channel = new DeviceTypeCheckTests.PatchingChannel(dtm.Channel, -1, null);
            dtm.Component.CommunicationChannel = channel;
            dtm.Connect();
            dtm.SetOffline("OutputTableNumbOfRecords", 2);

            dtm.Download();

            // The count of 2 was set but not saved, so no command 148 is sent, while a command 149
            // whose first data byte is 5 is sent.
            Assert.DoesNotContain(channel.Requests, r => r.CommandNumber == 148);
            Assert.Contains(channel.Requests, r => r.CommandNumber == 149 && r.CommunicationData[0] == 5);
        }

        [Fact]
        public void MptColdJunctionIsSplitForTheDeviceAndJoinedAgain()
        {
            var dtm = new TestDtm("Mpt5");
            dtm.Connect();
            // Download splits CJCTypesVirtual 5 into CJCTypes 2 and SensorConnections 4. The
            // upload joins the device's values back into 5.
            dtm.SetOffline("CJCTypesVirtual", 5);

            dtm.Download();
            Assert.Equal(2, dtm.Offline("CJCTypes"));
            Assert.Equal(4, dtm.Offline("SensorConnections"));
            dtm.SetOffline("CJCTypesVirtual", 0);
            dtm.Upload();

            Assert.Equal(2, dtm.Online("CJCTypes"));
            Assert.Equal(5, dtm.Offline("CJCTypesVirtual"));
        }

        [Fact]
        public void DownloadProgressSaysWriting()
        {
            var dtm = new TestDtm("Msp1");
            dtm.Connect();
            var messages = new List<string>();

            // BeginWriteDataToDevice and EndWriteDataToDevice run the download with a progress
            // callback. The lock covers callbacks arriving on other threads, and only the writing
            // message for device variables may appear.
            dtm.Model.OnlineOperations.EndWriteDataToDevice(dtm.Model.OnlineOperations.BeginWriteDataToDevice((p, s) => { lock (messages) messages.Add(p.Message); }, null, null));

            Assert.Contains("Writing Device Variables Parameters", messages);
            Assert.DoesNotContain("Reading Device Variables Parameters", messages);
        }
    }
}
