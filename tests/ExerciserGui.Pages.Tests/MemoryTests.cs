using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs;
using Agilent.BRARENIA.SPT.Widgets;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class MemoryTests
	{
		static byte[] DeviceBytes(Gui g, int addr, int length)
		{
			int size = 0;
			Array data;
			g.Device.DataMemRead(g.Port, addr, length, ref size, out data);
			return (byte[])data;
		}

		static byte[] EditorBytes(ushort[] mem, int addr, int length)
		{
			byte[] b = new byte[length];
			for (int i = 0; i < length; i++) b[i] = (byte)mem[addr + i];
			return b;
		}

		static MemoryDisplay Page(Gui g)
		{
			return g.Page<MemoryDisplay>("memorydisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY);
		}

		// bytes edited in the hex editor are queued as dwords and written by the update
		// timer; Apply writes the compare enable; Refresh and Reset read the compare status
		[Fact]
		public void EditsReachTheDeviceAndCompareEnableIsApplied()
		{
			using (Gui g = Gui.Online())
			{
				MemoryDisplay page = Page(g);
				object editor = R.Get(page, "hexEditor");
				ushort[] mem = ((HexEditor)editor).Data;
				mem[0x101] = 0x12;
				mem[0x106] = 0x34;
				R.Call(page, "hexEditorDataChanged", editor, new int[] { 0x101, 0x106 });
				R.Click(page, "updatehwtimer_Tick");
				Assert.Equal(new byte[] { 0, 0x12, 0, 0, 0, 0, 0x34, 0 }, DeviceBytes(g, 0x100, 8));

				((CheckBox)R.Get(page, "cb_memcmp_enable")).Checked = true;
				Assert.True(page.applyChangesNeeded());
				Assert.True(page.applyChanges());
				Assert.Equal(1, g.Device.ExerciserGet(g.Port, EPCIEExerciser.EXERCISER_DATA_COMPARE_ENABLE));
				R.Click(page, "b_refresh_Click");
				R.Click(page, "b_reset_Click");
				Assert.False(page.applyChangesNeeded());
			}
		}

		// a file imported at an address, the same range exported, the memory
		// reloaded from the device, a range filled with a value; the dialogs answered with OK
		[Fact]
		public void ImportExportReloadAndInitialize()
		{
			string file = Path.GetTempFileName();
			try
			{
				using (Gui g = Gui.Online())
				{
					MemoryDisplay page = Page(g);
					ushort[] mem = ((HexEditor)R.Get(page, "hexEditor")).Data;
					byte[] content = { 1, 2, 3, 4, 5, 6, 7, 8 };
					File.WriteAllBytes(file, content);

					MemoryImportForm import = new MemoryImportForm();
					((TextBox)R.Get(import, "tb_FileName")).Text = file;
					import.StartAddress = 0x200;
					import.StopAddress = 0x2FF;
					R.Set(page, "memoryImportForm", import);
					Assert.DoesNotContain("Error importing file!", Modal.Answer("OK", () => R.Click(page, "import_Click")));
					Assert.Equal(content, DeviceBytes(g, 0x200, 8));
					Assert.Equal(content, EditorBytes(mem, 0x200, 8));

					File.Delete(file);
					MemoryExportForm export = new MemoryExportForm();
					export.FileName = file;
					export.StartAddress = 0x202;
					export.StopAddress = 0x205;
					R.Set(page, "memoryExportForm", export);
					Modal.Answer("OK", () => R.Click(page, "export_Click"));
					Assert.Equal(new byte[] { 3, 4, 5, 6 }, File.ReadAllBytes(file));

					Array data = new byte[] { 0xAB, 0xCD };
					g.Device.DataMemWrite(g.Port, 0x300, 2, ref data);
					R.Click(page, "reload_Click");
					Assert.Equal(new byte[] { 0xAB, 0xCD }, EditorBytes(mem, 0x300, 2));

					MemoryInitForm init = new MemoryInitForm();
					((RadioButton)R.Get(init, "rb_Fill")).Checked = true;
					((NumericValueEditPanel)R.Get(init, "nvb_FillValue")).UInt32Value = 0x11223344;
					init.StartAddress = 0x400;
					init.StopAddress = 0x407;
					R.Set(page, "memoryInitForm", init);
					Modal.Answer("OK", () => R.Click(page, "init_Click"));
					Assert.Equal(new byte[] { 0x44, 0x33, 0x22, 0x11, 0x44, 0x33, 0x22, 0x11, 0 }, DeviceBytes(g, 0x400, 9));

					// an unaligned start up to the end of memory: the last step fills the bytes left
					init.StartAddress = 0x401;
					init.StopAddress = (uint)(mem.Length - 1);
					Modal.Answer("OK", () => R.Click(page, "init_Click"));
					Assert.Equal(new byte[] { 0x44, 0x33, 0x22 }, EditorBytes(mem, mem.Length - 3, 3));
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		// offline: Find marks the next match of the pattern; Go To scrolls the editor
		// to the address entered; Reset of the compare status has nothing to reset
		[Fact]
		public void FindAndGoTo()
		{
			using (Gui g = Gui.Offline())
			{
				MemoryDisplay page = Page(g);
				object editor = R.Get(page, "hexEditor");
				ushort[] mem = ((HexEditor)editor).Data;
				mem[0x5000] = 0x5A;
				mem[0x5001] = 0xA5;
				mem[0x6000] = 0x5A;
				mem[0x6001] = 0xA5;
				R.Click(page, "find_Click");
				MemoryFindForm find = (MemoryFindForm)R.Get(page, "memoryFindForm");
				ComboBox bytes = (ComboBox)R.Get(find, "cb_NumberOfBytes");
				bytes.SelectedIndex = bytes.Items.IndexOf(bytes.Items.Cast<object>().First(i => i.ToString() == "2"));
				ushort[] pattern = ((HexEditor)R.Get(find, "hexEditor1")).Data;
				pattern[0] = 0x5A;
				pattern[1] = 0xA5;
				R.Click(find, "buFind_Click");
				Assert.Equal(0x5000, find.Address);
				R.Click(find, "buFindNext_Click");
				Assert.Equal(0x6000, find.Address);
				find.Close();

				// offline there is no compare status to reset
				R.Click(page, "b_reset_Click");

				MemoryGotoForm go = new MemoryGotoForm();
				((NumericValueEditPanel)R.Get(go, "nvb_Address")).UInt32Value = 0x8000;
				R.Set(page, "memoryGotoForm", go);
				Modal.Answer("OK", () => R.Click(page, "goto_Click"));
				Assert.NotEqual(0, (int)typeof(HexEditor).GetProperty("TopLine", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(editor));
			}
		}
	}
}
