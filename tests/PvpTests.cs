/*
 * Boots Photon's load test component in a Unity scope and pumps frames until Unity logs "CONNECTED
 * to ROOM". It then checks that the joined room is named after the device identifier and allows
 * eight players.
 */
using System.Collections.Generic;
using D001Tests;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// Photon's load test scene over the Photon loopback stand-in.
/// </summary>
[Collection("Unity")]
public class PvpTests
{
    [Fact]
    public void Job58_PhotonLoadTestJoinsItsRoom()
    {
        using (new UnityScope())
        {
            var log = new List<string>();
            Application.LogCallback onLog = (message, trace, type) => log.Add(message);
            Application.logMessageReceived += onLog;
            try
            {
                UnityScope.Make<Tests.PhotonLoadTest.PhotonTest>("PhotonTest");
                // Stops as soon as the message is logged. If 60 frames pass without it, the Assert
                // below fails.
                for (var frame = 0; frame < 60 && !log.Contains("CONNECTED to ROOM"); frame++) Host.Frame();
                Assert.Contains("CONNECTED to ROOM", log);
                Assert.Equal(SystemInfo.deviceUniqueIdentifier, PhotonNetwork.CurrentRoom.Name);
                Assert.Equal(8, PhotonNetwork.CurrentRoom.MaxPlayers);
            }
            finally
            {
                // Removes the handler so later tests don't append to this list.
                Application.logMessageReceived -= onLog;
            }
        }
    }
}
