// Stand-in for Unity's Screen, SystemInfo, QualitySettings and DeviceType: a phone's plain values
// (portrait 1080x1920 at 420 dpi, an Android handheld).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum DeviceType { Handheld = 1 }

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 420f;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in Phone";
		public static string deviceName => "Stand-in Phone";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static string operatingSystem => "Android OS 10 / API-29";

		static string uniqueId;
		/// <summary>Stable for this machine and user, as a phone's id is for the phone.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (uniqueId == null)
				{
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					uniqueId = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return uniqueId;
			}
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
