/*
 * Reads and writes the compact window's preferences in the current user's registry hive under a
 * fixed product key. A "General" subkey holds language, mode and window position, and a "Skin"
 * subkey holds the skin folder. The constructor starts from the system language and then calls
 * Load. Any exception from Load is swallowed, so a bad value leaves the remaining defaults in
 * place. Save writes back only mode, Top and Left.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System.Globalization;
using LangID2.Interop;

namespace BurningStudioCompact.Classes 
{
	public class Settings
	{
		public static string SubKey = "General";
		public static string SkinKey = "Skin";
		public static string WindowsRegistryKey = @"Software\Pelmerel\Pelmerel Burning Studio 14";
		public static string BurningStudioExeName = "BurningStudio14.exe";

		public Settings() 
		{
			LanguageID = LanguageID.SystemLanguageID;
			try 
			{
				Load();
			}
			catch ( Exception e )
			{
  			e.ToString();
			}
		}

		public string SkinPath { get; set; }
		public LanguageID LanguageID { get; set; }
		public Int32 Mode { get; set; }
		public Int32 Top { get; set; }
		public Int32 Left { get; set; }
		
		public void Load() 
		{
			
	  	using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( WindowsRegistryKey + "\\" + Settings.SubKey, false ) )
			{
				// A missing General key returns before the Skin key is read, so SkinPath then
				// stays null.
				if ( key == null ) 
				{
					return;
				}

				// This culture default applies only when no Language value is stored, and it is
				// de-DE only for an exact de-DE culture.
				string lang = "en-US";
				if ( CultureInfo.CurrentCulture.Name == "de-DE" )
				{
					lang = "de-DE";
				}

				this.LanguageID = new LanguageID( ( string ) key.GetValue( "Language", lang ) );
				// ToInt16 throws on stored values outside -32768..32767, and the constructor's
				// catch then keeps what was loaded so far.
				this.Mode = System.Convert.ToInt16( key.GetValue( "mode", 1 ) );
				this.Top = System.Convert.ToInt16( key.GetValue( "Top", 0 ) );
				this.Left = System.Convert.ToInt16( key.GetValue( "Left", 0 ) );
			}
				
			using ( RegistryKey skinKey = Registry.CurrentUser.OpenSubKey( WindowsRegistryKey + "\\" + Settings.SkinKey, false ) )
			{
				if ( skinKey == null ) 
				{
					return;
				}

				if ( skinKey.GetValue( "Path" ) != null ) 
				{
					// The stored folder gets a "compact" subfolder appended, so "Skins\Blue"
					// becomes "Skins\Blue\compact".
					this.SkinPath = Path.Combine( System.Convert.ToString( skinKey.GetValue( "Path" ) ), "compact" );
				}
			}

		}
		
		public void Save() 
		{
		  // CreateSubKey creates the key if it is missing; language and skin path are never
		  // written here.
		  using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( WindowsRegistryKey + "\\" + Settings.SubKey ) )
			{
				key.SetValue( "mode", Mode );
				key.SetValue( "Top", Top );
				key.SetValue( "Left", Left );
			}
		}
		
	}
}
