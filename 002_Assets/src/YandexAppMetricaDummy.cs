using System;
using System.Collections.Generic;

/*
 * This is a debug version of the plugin wrapper.
 * Use it only if for some reason you don't want to make builds to the real device.
 */

public class YandexAppMetricaDummy : BaseYandexAppMetrica
{
	/// <summary>
	/// Every member is empty, so activation, sessions, events, errors and revenue are all dropped.
	/// </summary>
	public override void ActivateWithConfiguration(YandexAppMetricaConfig config) { }
	public override void ResumeSession() { }
	public override void PauseSession() { }

	public override void ReportEvent(string message) { }
	public override void ReportEvent(string message, Dictionary<string, object> parameters) { }
	public override void ReportError(string condition, string stackTrace) { }

	public override void SetLocationTracking(bool enabled) { }
	public override void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates) { }

	/// <summary>
	/// Callers get a null version and API level 0.
	/// </summary>
	public override string LibraryVersion { get { return null; } }
	public override int LibraryApiLevel { get { return 0; } }

	public override void SetUserProfileID(string userProfileID) { }
	public override void ReportUserProfile(YandexAppMetricaUserProfile userProfile) { }
	public override void ReportRevenue(YandexAppMetricaRevenue revenue) { }
	public override void SetStatisticsSending(bool enabled) { }
	public override void SendEventsBuffer() { }
	/// <summary>
	/// The callback is never invoked, so anything waiting for a device ID does not continue.
	/// </summary>
	public override void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action) { }
}
