/*
 * Shows an eight-bit mask setting as eight grid rows (bit index, description, "0"/"1" value) and
 * packs the chosen values into a byte. The constructor fills the rows from the setting's bits.
 * Apply, or Enter, stores the byte in Tag and closes with DialogResult.OK. Escape or Cancel closes
 * with DialogResult.Cancel.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using ConfiguratorXmlData;
using System;

namespace SettingsValuesExchange
{
  public class FrmSetBit8MaskValue : Form
  {
    /// <summary>
    /// Nothing here assigns a container, so it stays null and Dispose skips it.
    /// </summary>
    private IContainer components = null;
    private Button btnCancel;
    private Button btnApply;
    private Label labHelpMessage;
    private DataGridView dgvBit8MaskValues;
    private DataGridViewTextBoxColumn Column1;
    private DataGridViewTextBoxColumn Column2;
    private DataGridViewComboBoxColumn Column4;

    /// <summary>
    /// Always shows eight rows, bits 0..7. Bits absent from ListOfBits keep an empty description
    /// and value "0". Each MaskBit.Index must be 0..7, or the row lookup throws.
    /// </summary>
    public FrmSetBit8MaskValue(Setting setting)
    {
      this.InitializeComponent();
      this.Text = "Присвоение значения настройки";
      this.labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
      for (int index = 0; index < 8; ++index)
      {
        DataGridViewRow row = new DataGridViewRow();
        row.CreateCells(this.dgvBit8MaskValues);
        row.Cells[0].Value = index;
        row.Cells[1].Value = string.Empty;
        row.Cells[2].Value = "0";
        this.dgvBit8MaskValues.Rows.Add(row);
      }
      foreach (MaskBit maskBit in (setting as Bit8MaskSetting).ListOfBits)
      {
        this.dgvBit8MaskValues.Rows[maskBit.Index].Cells[1].Value = maskBit.Description;
        // Enabled bits get a bold description.
        if (maskBit.Enabled)
          this.dgvBit8MaskValues.Rows[maskBit.Index].Cells[1].Style.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
        // Without a current value on the setting as a whole, every bit shows "0", even a bit that
        // has its own CurrentValue.
        if (setting.HasCurrentValue && maskBit.CurrentValue.HasValue)
          this.dgvBit8MaskValues.Rows[maskBit.Index].Cells[2].Value = maskBit.CurrentValue.Value ? "1" : "0";
        else
          this.dgvBit8MaskValues.Rows[maskBit.Index].Cells[2].Value = "0";
      }
      // Focus starts on the grid so the keyboard can reach the value cells at once.
      this.ActiveControl = this.dgvBit8MaskValues;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Escape closes with Cancel; Enter goes through Apply. In both cases the key is still passed
      // on to the base handler.
      if (keyData == Keys.Escape)
      {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
      }
      if (keyData == Keys.Return)
        this.btnApply.PerformClick();
      return base.ProcessCmdKey(ref msg, keyData);
    }

    private void btnApply_Click(object sender, EventArgs e)
    {
      // No check is needed here, since every value cell holds "0" or "1".
      this.Tag = this.ValueForSet;
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    public object ValueForSet
    {
      get
      {
        StringBuilder stringBuilder = new StringBuilder();
        // Row 7 is appended first so the string reads most significant bit first, e.g. bits 0 and
        // 2 set give "00000101" = 5.
        for (int index = 7; index >= 0; --index)
          stringBuilder.Append(this.dgvBit8MaskValues.Rows[index].Cells[2].Value);
        // The text is eight "0"/"1" characters in base 2, so the result always fits in a byte
        // (0..255).
        return Convert.ToByte(stringBuilder.ToString(), 2);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The Column4 combo offers only "0" and "1", which keeps the value cells parsable in base 2.
    /// The Text "1" set here is replaced by the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (FrmSetBit8MaskValue));
      DataGridViewCellStyle gridViewCellStyle = new DataGridViewCellStyle();
      this.btnApply = new Button();
      this.btnCancel = new Button();
      this.labHelpMessage = new Label();
      this.dgvBit8MaskValues = new DataGridView();
      this.Column1 = new DataGridViewTextBoxColumn();
      this.Column2 = new DataGridViewTextBoxColumn();
      this.Column4 = new DataGridViewComboBoxColumn();
      ((System.ComponentModel.ISupportInitialize) this.dgvBit8MaskValues).BeginInit();
      this.SuspendLayout();
      this.btnApply.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
      this.btnApply.Image = (Image) componentResourceManager.GetObject("btnApply.Image");
      this.btnApply.ImageAlign = ContentAlignment.MiddleRight;
      this.btnApply.Location = new Point(193, 364);
      this.btnApply.Name = "btnApply";
      this.btnApply.Size = new Size(119, 36);
      this.btnApply.TabIndex = 2;
      this.btnApply.Text = "Применить";
      this.btnApply.TextImageRelation = TextImageRelation.TextBeforeImage;
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new EventHandler(this.btnApply_Click);
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
      this.btnCancel.Image = (Image) componentResourceManager.GetObject("btnCancel.Image");
      this.btnCancel.Location = new Point(318, 364);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(119, 36);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Отмена";
      this.btnCancel.TextImageRelation = TextImageRelation.TextBeforeImage;
      this.btnCancel.UseVisualStyleBackColor = true;
      this.labHelpMessage.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
      this.labHelpMessage.ForeColor = SystemColors.HotTrack;
      this.labHelpMessage.Location = new Point(13, 9);
      this.labHelpMessage.Name = "labHelpMessage";
      this.labHelpMessage.Size = new Size(424, 41);
      this.labHelpMessage.TabIndex = 4;
      this.labHelpMessage.Text = "label2";
      this.labHelpMessage.TextAlign = ContentAlignment.MiddleCenter;
      this.dgvBit8MaskValues.AllowUserToAddRows = false;
      this.dgvBit8MaskValues.AllowUserToDeleteRows = false;
      this.dgvBit8MaskValues.AllowUserToOrderColumns = true;
      this.dgvBit8MaskValues.AllowUserToResizeColumns = false;
      this.dgvBit8MaskValues.AllowUserToResizeRows = false;
      this.dgvBit8MaskValues.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.dgvBit8MaskValues.BackgroundColor = Color.White;
      this.dgvBit8MaskValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvBit8MaskValues.Columns.AddRange(this.Column1, this.Column2, this.Column4);
      gridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      gridViewCellStyle.BackColor = SystemColors.Window;
      gridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
      gridViewCellStyle.ForeColor = SystemColors.ControlText;
      gridViewCellStyle.SelectionBackColor = Color.Silver;
      gridViewCellStyle.SelectionForeColor = Color.Black;
      gridViewCellStyle.WrapMode = DataGridViewTriState.False;
      this.dgvBit8MaskValues.DefaultCellStyle = gridViewCellStyle;
      this.dgvBit8MaskValues.EditMode = DataGridViewEditMode.EditOnEnter;
      this.dgvBit8MaskValues.Location = new Point(4, 55);
      this.dgvBit8MaskValues.Name = "dgvBit8MaskValues";
      this.dgvBit8MaskValues.RowHeadersVisible = false;
      this.dgvBit8MaskValues.Size = new Size(441, 297);
      this.dgvBit8MaskValues.TabIndex = 5;
      this.Column1.Frozen = true;
      this.Column1.HeaderText = "Бит";
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      this.Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Column1.Width = 30;
      this.Column2.Frozen = true;
      this.Column2.HeaderText = "Описание";
      this.Column2.Name = "Column2";
      this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Column2.Width = 270;
      this.Column4.Frozen = true;
      this.Column4.HeaderText = "Значение";
      this.Column4.Items.AddRange(new object[2]
      {
        "0",
        "1"
      });
      this.Column4.Name = "Column4";
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new Size(449, 412);
      this.Controls.Add(this.dgvBit8MaskValues);
      this.Controls.Add(this.labHelpMessage);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmSetBit8MaskValue";
      this.ShowIcon = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "1";
      ((System.ComponentModel.ISupportInitialize) this.dgvBit8MaskValues).EndInit();
      this.ResumeLayout(false);
    }
  }
}
