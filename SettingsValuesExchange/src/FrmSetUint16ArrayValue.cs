/*
 * Edits a ushort array setting as one grid row per element, in hex or decimal as the setting's
 * display format says. The constructor fixes the format and length and fills the rows from current
 * values, or leaves them empty. Apply runs CheckValues first; only when every cell parses does
 * ValueForSet build a ushort[] into Tag and close with DialogResult.OK. Both methods read the same
 * two fields and the "colValue" column, so they agree on the format and row count.
 */
using System.Windows.Forms;
using System.ComponentModel;
using ConfiguratorXmlData;
using System;

namespace SettingsValuesExchange
{
  public class FrmSetUint16ArrayValue : Form
  {
    private IContainer components = null;
    /// <summary>
    /// Set once in the constructor; chooses hex or decimal parsing in both CheckValues and
    /// ValueForSet.
    /// </summary>
    private ValueDisplayFormat _valueDisplayFormat;
    /// <summary>
    /// Set once in the constructor; ValueForSet sizes its array from this value and reads that many
    /// rows.
    /// </summary>
    private int _arrayLength;
    private Button btnCancel;
    private Button btnApply;
    private Label labHelpMessage;
    private DataGridView dgvValues;
    private DataGridViewTextBoxColumn colIndex;
    private DataGridViewTextBoxColumn colHex;
    private DataGridViewTextBoxColumn colValue;

    /// <summary>
    /// Expects a Uint16ArraySetting; with any other setting the casts yield null and the
    /// constructor throws.
    /// </summary>
    public FrmSetUint16ArrayValue(Setting setting)
    {
      this.InitializeComponent();
      this.Text = "Присвоение значения настройки";
      this.labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
      this._valueDisplayFormat = (setting as Uint16ArraySetting).ValueDisplayFormat;
      this._arrayLength = (setting as Uint16ArraySetting).Length;
      // Hex mode shows the read-only "0x" column and widens the other two to fill the grid.
      if (this._valueDisplayFormat == ValueDisplayFormat.Hex)
      {
        this.colHex.Visible = true;
        this.colHex.Width = 50;
        this.colValue.Width = 200;
        this.colIndex.Width = 150;
        // Key filtering is attached only in hex mode. Decimal input is checked only on Apply, by
        // CheckValues.
        this.dgvValues.EditingControlShowing += ((sender, args) =>
        {
          DataGridViewTextBoxEditingControl control = (DataGridViewTextBoxEditingControl) args.Control;
          // The editing control is reused from cell to cell: the handler is taken off before it
          // is put on, so it runs once per key.
          control.KeyPress -= new KeyPressEventHandler(this.dataGridViewTextBox_KeyPress);
          args.Control.KeyPress += new KeyPressEventHandler(this.dataGridViewTextBox_KeyPress);
        });
        if ((setting as Uint16ArraySetting).HasCurrentValue)
        {
          for (int index = 0; index < (setting as Uint16ArraySetting).Length; ++index)
          {
            // Hex cells show digits without a prefix, zero-padded to four, e.g. 31 gives "1F" then
            // "001F". "0x" sits in its own read-only column so the value cell parses with
            // HexNumber, which takes no prefix.
            string hexString = (setting as Uint16ArraySetting).GetCurrentValue(index).ToString("X");
            this.dgvValues.Rows.Add(index, "0x", hexString.PadLeft(4, '0'));
          }
        }
        else
        {
          // Empty cells fail parsing, so Apply is refused until every row is filled.
          for (int index = 0; index < (setting as Uint16ArraySetting).Length; ++index)
            this.dgvValues.Rows.Add(index, "", "");
        }
      }
      else
      {
        // Decimal mode hides the prefix column; its cells still get an empty string, which nothing
        // reads.
        this.colHex.Visible = false;
        this.colValue.Width = 200;
        this.colIndex.Width = 200;
        if ((setting as Uint16ArraySetting).HasCurrentValue)
        {
          for (int index = 0; index < (setting as Uint16ArraySetting).Length; ++index)
          {
            // Plain decimal digits, e.g. 300 gives "300", which ushort.Parse in ValueForSet reads
            // back unchanged.
            this.dgvValues.Rows.Add(index, "", (setting as Uint16ArraySetting).GetCurrentValue(index).ToString());
          }
        }
        else
        {
          for (int index = 0; index < (setting as Uint16ArraySetting).Length; ++index)
            this.dgvValues.Rows.Add(index, "", "");
        }
      }
      this.ActiveControl = this.dgvValues;
    }

    /// <summary>
    /// The editing control derives from TextBox, so the cast gives the box being typed in; the key
    /// check and its limit of 4 are passed to TextBoxInputCheck.CheckHexInput.
    /// </summary>
    private void dataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      TextBoxInputCheck.CheckHexInput(sender as TextBox, e, 4);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == Keys.Escape)
      {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
      }
      // Enter goes through Apply, so invalid input keeps the dialog open.
      if (keyData == Keys.Return)
        this.btnApply.PerformClick();
      return base.ProcessCmdKey(ref msg, keyData);
    }

    private void btnApply_Click(object sender, EventArgs e)
    {
      // On failure the dialog stays open with the entered values intact, so the user can correct
      // them.
      if (!this.CheckValues())
      {
        MessageBox.Show("Есть недопустимые значения");
      }
      else
      {
        // The caller reads the ushort[] from Tag after DialogResult.OK.
        this.Tag = this.ValueForSet;
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    /// <summary>
    /// Throws on any unparsable cell, so read it only after CheckValues has passed. The row count
    /// equals _arrayLength because users cannot add or delete rows.
    /// </summary>
    public object ValueForSet
    {
      get
      {
        // Hex cells hold bare digits, because the prefix is in colHex; e.g. "001F" parses to 31.
        if (this._valueDisplayFormat == ValueDisplayFormat.Hex)
        {
          ushort[] hexValues = new ushort[this._arrayLength];
          for (int index = 0; index < this._arrayLength; ++index)
            hexValues[index] = ushort.Parse(this.dgvValues.Rows[index].Cells["colValue"].Value.ToString(), System.Globalization.NumberStyles.HexNumber);
          return hexValues;
        }
        // Decimal parsing uses the current culture's default integer style.
        ushort[] decValues = new ushort[this._arrayLength];
        for (int index = 0; index < this._arrayLength; ++index)
          decValues[index] = ushort.Parse(this.dgvValues.Rows[index].Cells["colValue"].Value.ToString());
        return decValues;
      }
    }

    /// <summary>
    /// Returns false at the first cell that is empty or outside 0..65535 (decimal) or 0..FFFF
    /// (hex).
    /// </summary>
    private bool CheckValues()
    {
      // Only whether parsing succeeds matters; the parsed value is thrown away.
      ushort result;
      if (this._valueDisplayFormat == ValueDisplayFormat.Hex)
      {
        for (int index = 0; index < this.dgvValues.Rows.Count; ++index)
        {
          // HexNumber takes no "0x" prefix or sign; "FFFF" passes, while "10000" overflows and
          // fails.
          if (!ushort.TryParse(this.dgvValues.Rows[index].Cells["colValue"].Value.ToString(), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out result))
            return false;
        }
      }
      else
      {
        for (int index = 0; index < this.dgvValues.Rows.Count; ++index)
        {
          // A sign or a value above 65535, such as "-1" or "70000", fails here.
          if (!ushort.TryParse(this.dgvValues.Rows[index].Cells["colValue"].Value.ToString(), out result))
            return false;
        }
      }
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// colValue is named "colValue", the key CheckValues and ValueForSet use to look up cells. The
    /// widths and the colHex visibility set here are replaced by the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (FrmSetUint16ArrayValue));
      DataGridViewCellStyle gridViewCellStyle = new DataGridViewCellStyle();
      this.btnApply = new Button();
      this.btnCancel = new Button();
      this.labHelpMessage = new Label();
      this.dgvValues = new DataGridView();
      this.colIndex = new DataGridViewTextBoxColumn();
      this.colHex = new DataGridViewTextBoxColumn();
      this.colValue = new DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize) this.dgvValues).BeginInit();
      this.SuspendLayout();
      this.btnApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 204);
      this.btnApply.Image = (System.Drawing.Image) componentResourceManager.GetObject("btnApply.Image");
      this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnApply.Location = new System.Drawing.Point(193, 364);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new System.Drawing.Size(119, 36);
      this.btnApply.TabIndex = 2;
      this.btnApply.Text = "Применить";
      this.btnApply.TextImageRelation = TextImageRelation.TextBeforeImage;
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new EventHandler(this.btnApply_Click);
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 204);
      this.btnCancel.Image = (System.Drawing.Image) componentResourceManager.GetObject("btnCancel.Image");
      this.btnCancel.Location = new System.Drawing.Point(318, 364);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(119, 36);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Отмена";
      this.btnCancel.TextImageRelation = TextImageRelation.TextBeforeImage;
      this.btnCancel.UseVisualStyleBackColor = true;
      this.labHelpMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 204);
      this.labHelpMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
      this.labHelpMessage.Location = new System.Drawing.Point(13, 9);
      this.labHelpMessage.Name = "labHelpMessage";
      this.labHelpMessage.Size = new System.Drawing.Size(424, 41);
      this.labHelpMessage.TabIndex = 4;
      this.labHelpMessage.Text = "label2";
      this.labHelpMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.dgvValues.AllowUserToAddRows = false;
      this.dgvValues.AllowUserToDeleteRows = false;
      this.dgvValues.AllowUserToOrderColumns = true;
      this.dgvValues.AllowUserToResizeColumns = false;
      this.dgvValues.AllowUserToResizeRows = false;
      this.dgvValues.BackgroundColor = System.Drawing.Color.White;
      this.dgvValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvValues.Columns.AddRange(this.colIndex, this.colHex, this.colValue);
      this.dgvValues.EditMode = DataGridViewEditMode.EditOnEnter;
      this.dgvValues.Location = new System.Drawing.Point(12, 63);
      this.dgvValues.Name = "dgvValues";
      this.dgvValues.RowHeadersVisible = false;
      this.dgvValues.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.dgvValues.Size = new System.Drawing.Size(424, 295);
      this.dgvValues.TabIndex = 5;
      this.colIndex.Frozen = true;
      this.colIndex.HeaderText = "Индекс";
      this.colIndex.Name = "colIndex";
      this.colIndex.ReadOnly = true;
      this.colIndex.Width = 150;
      gridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      this.colHex.DefaultCellStyle = gridViewCellStyle;
      this.colHex.Frozen = true;
      this.colHex.HeaderText = "";
      this.colHex.Name = "colHex";
      this.colHex.ReadOnly = true;
      this.colHex.Width = 50;
      this.colValue.Frozen = true;
      this.colValue.HeaderText = "Значение";
      this.colValue.Name = "colValue";
      this.colValue.Width = 150;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(449, 412);
      this.Controls.Add(this.dgvValues);
      this.Controls.Add(this.labHelpMessage);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmSetUint16ArrayValue";
      this.ShowIcon = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "1";
      ((System.ComponentModel.ISupportInitialize) this.dgvValues).EndInit();
      this.ResumeLayout(false);
    }
  }
}
