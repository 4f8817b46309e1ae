/*
 * Passes a fixed list of six device IDs to GoogleMobileAd.AddTestDevices when Register is called.
 */
using UnityEngine;

public static class TestDeviceRegisterer {
    private static readonly string[] devices = new string[] {
        "TEST_DEVICE_ID_1",
        "TEST_DEVICE_ID_2",
        "TEST_DEVICE_ID_3",
        "TEST_DEVICE_ID_4",
        "TEST_DEVICE_ID_5",
        "TEST_DEVICE_ID_6",
    };

    public static void Register() {
        GoogleMobileAd.AddTestDevices(devices);
    }
}
