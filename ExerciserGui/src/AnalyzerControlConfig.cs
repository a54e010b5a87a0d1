/*
 * Holds the configuration strings for four packet viewers, one per AnalyzerControlTypes value, and
 * keeps every consumer in step with them. A panel hands a changed string to
 * storeAnalyzerConfiguration, which saves it in the matching field and then calls
 * sendUpdateEvents. sendUpdateEvents notifies the live preferences window first and then every
 * subscriber of MasterAnalyzerControlConfigChange. loadSettings fills the fields from the current
 * user's registry and sends one update per viewer. saveSettings writes the fields back, so it
 * expects loadSettings to have created the registry keys first.
 */
using System;

using Microsoft.Win32;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Summary description for AnalyzerControlConfig.
	/// </summary>
	public class AnalyzerControlConfig
	{
		/// <summary>
		/// Receives the viewer kind whose configuration changed, so a listener can re-read only
		/// that one through readAnalyzerControlConfiguration.
		/// </summary>
		public delegate void MasterAnalyzerControlConfigChangeHandler( object sender, AnalyzerControlTypes type); //define function header 



		public enum AnalyzerControlTypes{
			REQUEST_PACKETVIEWER,
			SI_BEHAVIOR_PACKETVIEWER,
			BLOCK_BEHAVIOR_PACKETVIEWER,
			COMPLETION_PACKETVIEWER
		};
		
		/// <summary>
		/// Backing delegate for the event, which sendUpdateEvents calls directly.
		/// </summary>
		MasterAnalyzerControlConfigChangeHandler al;
		//event declaration 

		public event MasterAnalyzerControlConfigChangeHandler MasterAnalyzerControlConfigChange { //add code when event is signed 
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler when the delegate is combined or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{
				al+=value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{ // add code when event is unsigned 
				al-=value;
			}
		}

		// Code to handle Analyzer Views


		String request_configuration		= @"<Configuration>
								<PacketViewer>
									<PCI_Express>
										<HiddenFields>Reserved</HiddenFields>
										<SummaryFields>Line No,Fmt,Type,Data</SummaryFields>
										<Column_Widths>
											<Value Key=""Type"">127</Value>
											<Value Key=""Line No"">64</Value>
											<Value Key=""Data"">300</Value>
											<Value Key=""Fmt"">170</Value>
											<Value Key=""Dir."">0</Value>
										</Column_Widths>
									</PCI_Express>
									<LineFeed>True</LineFeed>
								</PacketViewer>
							</Configuration>";

		/// <summary>
		/// Built-in default, used until loadSettings finds a stored "si_pv" value; its XML is the
		/// same as the block behavior default.
		/// </summary>
		String si_beh_configuration			= @"<Configuration>
								<PacketViewer>
									<AgtReqBehavior>
										<HiddenFields>Reserved</HiddenFields>
										<SummaryFields>Line No,Errors</SummaryFields>
										<Column_Widths>
											<Value Key=""Line No"">64</Value>
											<Value Key=""Errors"">400</Value>
										</Column_Widths>
									</AgtReqBehavior>
									<LineFeed>True</LineFeed>
								</PacketViewer>
							</Configuration>";

		String block_beh_configuration		= @"<Configuration>
								<PacketViewer>
									<AgtReqBehavior>
										<HiddenFields>Reserved</HiddenFields>
										<SummaryFields>Line No,Errors</SummaryFields>
										<Column_Widths>
											<Value Key=""Line No"">64</Value>
											<Value Key=""Errors"">400</Value>
										</Column_Widths>
									</AgtReqBehavior>
									<LineFeed>True</LineFeed>
								</PacketViewer>
							</Configuration>";

		String compl_configuration			= @"<Configuration>
								<PacketViewer>
									<AgtCompletions>
										<HiddenFields>Reserved</HiddenFields>
										<SummaryFields>Line No,Errors</SummaryFields>
										<Column_Widths>
											<Value Key=""Line No"">64</Value>
											<Value Key=""Errors"">400</Value>
										</Column_Widths>
									</AgtCompletions>
									<LineFeed>True</LineFeed>
								</PacketViewer>
							</Configuration>";


		//This function stores a PacketViewer configuration from a panel control.
		public void storeAnalyzerConfiguration(AnalyzerControlTypes type, String config)
		{
			// A type matching no case leaves every field unchanged, but the update event below is
			// still sent for it.
			switch(type)
			{
				case AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER		:block_beh_configuration	 = config; break;
				case AnalyzerControlTypes.REQUEST_PACKETVIEWER				:request_configuration		 = config; break;
				case AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER			:si_beh_configuration		 = config; break;
				case AnalyzerControlTypes.COMPLETION_PACKETVIEWER			:compl_configuration		 = config; break;
			}
																																			 
			sendUpdateEvents(type);
		}																																 
																																 

		//This function returns the configuration for a PacketViewer
		//If the type is not supported it returns an empty string.
		public String readAnalyzerControlConfiguration(AnalyzerControlTypes type)
		{
			switch(type)
			{
				case AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER		:return block_beh_configuration;
				case AnalyzerControlTypes.REQUEST_PACKETVIEWER				:return request_configuration;
				case AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER			:return si_beh_configuration;
				case AnalyzerControlTypes.COMPLETION_PACKETVIEWER			:return compl_configuration;
			}
			// Reached only for a value outside the four named members, for example an integer cast
			// to AnalyzerControlTypes.
			return "";
		}

		void sendUpdateEvents(AnalyzerControlTypes type)
		{
			// A window that was closed and disposed is skipped rather than called; the getter
			// below replaces it on next use.
			if(w_preferences!=null&&!w_preferences.IsDisposed)
				w_preferences.SettingsChanged(type);
			// Checking for null is needed because the delegate is null while nobody is subscribed.
			if(al!=null)
				al(this,type);
		}

		PreferencesWindow w_preferences = null;
	
		public PreferencesWindow PreferencesWindow
		{
			get
			{
				// Created lazily and recreated after disposal, each time seeded with the four
				// current strings, so a reopened window shows the latest configuration.
				if(w_preferences==null||w_preferences.IsDisposed)
					w_preferences = new PreferencesWindow(this,request_configuration,si_beh_configuration,block_beh_configuration,compl_configuration);
				return w_preferences;
			}
		}

		/// <summary>
		/// Each viewer group has its own subkey under the application's key; the SI and block
		/// viewers share the behavior subkey with different value names.
		/// </summary>
		string requestRegKeyName		= HelperFunctions.RegKeyName + "\\RequestAnalyzerControl";
		string behaviorRegKeyName		= HelperFunctions.RegKeyName + "\\BehaviorAnalyzerControl";
		string completionRegKeyName		= HelperFunctions.RegKeyName + "\\CompletionAnalyzerControl";

		public void saveSettings()
		{
			RegistryKey key				= null;
			// OpenSubKey returns null for a missing key, so this path relies on loadSettings
			// having created all three subkeys.
			key							= Registry.CurrentUser.OpenSubKey(requestRegKeyName, true);
			key.SetValue("pv",request_configuration);
			key							= Registry.CurrentUser.OpenSubKey(behaviorRegKeyName, true);
			key.SetValue("block_pv",block_beh_configuration);
			key							= Registry.CurrentUser.OpenSubKey(behaviorRegKeyName, true);
			key.SetValue("si_pv",si_beh_configuration);
			key							= Registry.CurrentUser.OpenSubKey(completionRegKeyName, true);
			key.SetValue("pv",compl_configuration);
		}
		public void loadSettings()
		{
			RegistryKey key				= null;
			Object value				= null;

			// Opened writable so the same handle could be reused for writing; a missing key is
			// created empty, so the reads below return null.
			key							= Registry.CurrentUser.OpenSubKey(requestRegKeyName, true);
			if(key==null)
				key						= Registry.CurrentUser.CreateSubKey(requestRegKeyName); //throws catchable exception if we can't create this key
			value						= key.GetValue("pv");
			// A missing value keeps the built-in default, so a first run starts from the XML
			// defaults above.
			if(value!=null)
				request_configuration	= value.ToString();

			key							= Registry.CurrentUser.OpenSubKey(behaviorRegKeyName, true);
			if(key==null)
				key						= Registry.CurrentUser.CreateSubKey(behaviorRegKeyName); //throws catchable exception if we can't create this key
			value						= key.GetValue("block_pv");
			if(value!=null)
				block_beh_configuration	= value.ToString();
			value						= key.GetValue("si_pv");
			if(value!=null)
				si_beh_configuration	= value.ToString();

			key							= Registry.CurrentUser.OpenSubKey(completionRegKeyName, true);
			if(key==null)
				key						= Registry.CurrentUser.CreateSubKey(completionRegKeyName); //throws catchable exception if we can't create this key
			value						= key.GetValue("pv");
			if(value!=null)
				compl_configuration	= value.ToString();

			// Sent only after all four fields are loaded, so a listener that reads another
			// viewer's string during the event already gets the loaded value.
			sendUpdateEvents(AnalyzerControlTypes.REQUEST_PACKETVIEWER);
			sendUpdateEvents(AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER);
			sendUpdateEvents(AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER);
			sendUpdateEvents(AnalyzerControlTypes.COMPLETION_PACKETVIEWER);
		}
	}


}
