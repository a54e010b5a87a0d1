/*
 * Keeps registered PacketViewer instances on the same configuration. When any one raises
 * ConfigurationChangedEvent, the shared handler copies that viewer's Configuration string to every
 * other registered viewer.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	public class PacketViewerConfigEventDispatcher
	{
		private ArrayList _analyzerControls = new ArrayList();
		/// <summary>
		/// Built once so that Remove and Clear unsubscribe the same delegate that Add subscribed.
		/// </summary>
		private EventHandler _analyzerControlEventHandler = null;

		public PacketViewerConfigEventDispatcher()
		{
			_analyzerControlEventHandler = new EventHandler(control_AnalyzerControlEvent);
		}

		public int Add(PacketViewer control)
		{
			control.ConfigurationChangedEvent += _analyzerControlEventHandler;
			return _analyzerControls.Add(control);
		}

		public void Clear()
		{
			foreach (PacketViewer c in _analyzerControls)
			{
				c.ConfigurationChangedEvent -= _analyzerControlEventHandler;
			}
			_analyzerControls.Clear();
		}

		public void Remove(PacketViewer control)
		{
			control.ConfigurationChangedEvent -= _analyzerControlEventHandler;
			_analyzerControls.Remove(control);
		}

		/// <summary>
		/// Pushes the sender's configuration to the other viewers without the sender raising its
		/// event. The sender must be a PacketViewer, or the cast in the handler throws.
		/// </summary>
		public void SendEvent(object sender, EventArgs e)
		{
			control_AnalyzerControlEvent(sender, e);
		}

		private void control_AnalyzerControlEvent(object sender, EventArgs e)
		{
			foreach (PacketViewer c in _analyzerControls)
			{
				if (c != sender)
					c.Configuration = ((PacketViewer)sender).Configuration;
			}
		}
	}
}
