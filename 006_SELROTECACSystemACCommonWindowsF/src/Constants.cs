using System;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// Internet Explorer とシェルの COM クラスの識別子です。
	/// </summary>
	internal static class Constants
	{
		/// <summary>Internet Explorer の ProgID</summary>
		public const string ProgID_InternetExplorer = "InternetExplorer.Application";
		/// <summary>Internet Explorer (整合性レベル中) の ProgID</summary>
		public const string ProgID_InternetExplorerMedium = "InternetExplorer.ApplicationMedium";
		/// <summary>シェルの ProgID</summary>
		public const string ProgID_Shell = "Shell.Application";

		/// <summary>Internet Explorer の CLSID</summary>
		public static readonly Guid CLSID_InternetExplorer = new Guid("0002DF01-0000-0000-C000-000000000046");
		/// <summary>Internet Explorer (整合性レベル中) の CLSID</summary>
		public static readonly Guid CLSID_InternetExplorerMidium = new Guid("D5E8041D-920F-45e9-B8FB-B1DEB82C6E5E");
		/// <summary>シェルの CLSID</summary>
		public static readonly Guid CLSID_Shell = new Guid("13709620-C279-11CE-A49E-444553540000");
		/// <summary>IUnknown の IID</summary>
		public static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
	}
}
