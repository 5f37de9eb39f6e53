/*
 * Holds shared detection settings in one lazily created object that callers reach through
 * Instance. Most fields are public and start at their defaults. The constructor sets only the tool
 * name, the IPC server name and three empty strings. The five wrapped properties simply read and
 * write private fields.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DetectionTool2.Comm;

namespace DetectionTool2.Bizlogic
{
	public class DetectionContext
	{
		/// <summary>
		/// Backing store for Instance; null until Instance is first read.
		/// </summary>
		private static DetectionContext instance;

		public string TOOL_NAME;

		public string IPCSERVER_NAME;

		public string CAType;

		public string CA_Area;

		public string[] TrueWebAddress;

		public string XS_License;

		public bool DebugFlag;

		public RunMode runMode;

		public bool UseIPCMode;

		public string LogLevel;

		public string Login_Url;

		public string SignatureName;

		public string PersonalCA;

		internal string ServerAddress;

		internal string ServerEndpoint;

		/// <summary>
		/// Neither dictionary is created here, so both stay null until assigned.
		/// </summary>
		public Dictionary<string, string> CheckControls;

		public Dictionary<string, string> Controls;

		public string KeyType;

		public string CSPName;

		public string SignatureCheckType;

		public string BZTCertNum;

		public string MP_ServerURL;

		public string CanOpenNewFile;

		private Dictionary<string, string> versions;

		private string driverVersions;

		private string deviceNum;

		private string controlType;

		private string registerKey;

		public static DetectionContext Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
		    get
		    {
		        // The first read constructs the context and every later read returns that same
		        // object, so a change made through one reference is seen by all callers.
		        if (instance == null)
		        {
		            instance = new DetectionContext();
		        }
		        return instance;
		    }
		}

		/// <summary>
		/// The setter replaces the whole dictionary instead of merging; the value is null until
		/// set.
		/// </summary>
		public Dictionary<string, string> Versions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return versions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				versions = value;
			}
		}

		public string DriverVersions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return driverVersions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				driverVersions = value;
			}
		}

		public string DeviceNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deviceNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				deviceNum = value;
			}
		}

		public string ControlType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return controlType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				controlType = value;
			}
		}

		public string RegisterKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return registerKey;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				registerKey = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DetectionContext()
        {
            // Both names come from StringLookup by index and are stored as returned.
            TOOL_NAME = StringLookup.GetString(0);
            IPCSERVER_NAME = StringLookup.GetString(32);
            // Starting empty rather than null lets string methods be called on LogLevel before it
            // is configured.
            LogLevel = string.Empty;
            // Empty means no certificate number and no server URL, which is what the viewer tests
            // for with "".
            BZTCertNum = string.Empty;
            MP_ServerURL = string.Empty;
		}
	}
}
