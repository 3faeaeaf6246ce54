/*
 * Static helpers that convert bytes to and from semicolon-separated hex text, handle copy
 * shortcuts in text boxes, and save or load DataGridView cells in a small binary file. The grid
 * save and load use one fixed file path and must write and read the same layout.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using static BRALADOR.Core.Win32Api;
using System.IO;

namespace BRALADOR.Class
{
    public class ClassHelp
    {
       
        public static string byteStrToString(byte[] str)
        {
            
            string result = String.Empty;
            // The first five and last five bytes are skipped. Each byte in between becomes two
            // uppercase hex digits plus a semicolon, so a 12-byte array yields only indices 5 and
            // 6, such as "0A;1B;". Arrays of ten bytes or fewer give an empty string.
            for (int i = 5; i < str.Length - 5; i++)
            {
                result += str[i].ToString("X2") + ";";
            }
            return result;

        }


        public static string HexArrToString(string hexStr)
        {
            try
            {

                // Empty pieces, such as the one after a trailing semicolon, are dropped. Any piece
                // that is not valid hex lands in the catch, and the whole result becomes empty.
                var nums = hexStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                     .Select(str => Convert.ToByte(str, 16))
                     .ToArray();

                return Encoding.Default.GetString(nums);
            }
            catch
            {
                return String.Empty;
            }
        }

        #region textbox contorl
        /// <summary>
        /// Meant as a PreviewKeyDown handler for TextBox controls. The sender is cast directly, so
        /// attaching the handler to another control type throws.
        /// </summary>
        public static void textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                ((TextBox)sender).SelectAll();
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                ((TextBox)sender).Copy();
            }
            else if (e.Control && e.KeyCode == Keys.X)
            {
                ((TextBox)sender).Cut();
            }
        }
        #endregion

        public static bool DataGridViewSave(DataGridView dgv)
        {
            using (BinaryWriter writer =
            new BinaryWriter(File.Open("c:\\mygrid.bin", FileMode.Create)))
            {
                // File layout: the column count, the row count, then for each cell a bool marker
                // followed by either a string or a second false. Rows.Count - 1 leaves out the
                // grid's last row, such as the blank new-row line when the grid allows adding
                // rows.
                writer.Write(dgv.Columns.Count);
                writer.Write(dgv.Rows.Count - 1);
                for (int i = 0; i < dgv.Rows.Count - 1; i++)
                {
                    for (int j = 0; j < dgv.Columns.Count; j++)
                    {
                        object dgvdata = dgv.Rows[i].Cells[j].Value;
                        if (dgvdata == null)
                        {
                            // An empty cell is written as two false values. DataGridViewLoad reads
                            // the second one and discards it.
                            writer.Write(false);
                            writer.Write(false);
                        }
                        else
                        {
                            writer.Write(true);
                            // Values are stored through ToString, so they load back as strings
                            // whatever their original type.
                            writer.Write(dgvdata.ToString());
                        }
                    }
                }
            }

            // Returns true whenever the method completes; file errors surface as exceptions.
            return true;
        }

        public static bool DataGridViewLoad(DataGridView dgv)
        {
            // Existing rows are cleared before reading. The grid must already have at least as
            // many columns as the file records, or setting a cell fails.
            dgv.Rows.Clear();
            using (BinaryReader reader =
            new BinaryReader(File.Open("c:\\mygrid.bin", FileMode.Open)))
            {
                int numberOfColumns = reader.ReadInt32();
                int numberOfRows = reader.ReadInt32();
                for (int i = 0; i < numberOfRows; i++)
                {
                    dgv.Rows.Add();
                    for (int j = 0; j < numberOfColumns; j++)
                    {
                        if (reader.ReadBoolean())
                            dgv.Rows[i].Cells[j].Value = reader.ReadString();
                        else
                            reader.ReadBoolean();
                    }
                }

            }
            return true;
        }
    }
}
