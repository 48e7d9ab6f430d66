/*
 * A dialog form that reads an IPv4 address as four separate octet boxes and returns it packed into
 * a uint in Tag. Both constructors set the title and prompt, then TuneForm splits the setting's
 * current text into the boxes and attaches a key filter to each. Apply checks that every box
 * parses as a byte before ValueForSet packs them, so the packing never sees a bad octet. Escape
 * cancels and Return presses Apply through ProcessCmdKey.
 */
using ConfiguratorXmlData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// Dialog for one IP address setting or a group of them: four octets. On OK the address is in
    /// Tag as a uint, the first octet in its most significant byte, as IpAddressSetting shows it.
    /// </summary>
    public class FrmSetIpValue : Form
    {
        private Label label1;
        private Button btnCancel;
        private Button btnApply;
        private Label labHelpMessage;
        private TextBox tbxOctet1;
        private TextBox tbxOctet2;
        private TextBox tbxOctet3;
        private TextBox tbxOctet4;
        private Label labDot1;
        private Label labDot2;
        private Label labDot3;

        /// <summary>
        /// For example 192.168.0.1 gives 0xC0A80001. Throws on an octet that does not parse, so
        /// read it only after the check in Apply.
        /// </summary>
        public object ValueForSet
        {
            get
            {
                // Each cast makes the shift run on uint; shifting the promoted int instead would
                // make 192 << 24 negative. The fourth octet is widened to uint by the OR.
                return (uint)byte.Parse(tbxOctet1.Text) << 24 | (uint)byte.Parse(tbxOctet2.Text) << 16 |
                       (uint)byte.Parse(tbxOctet3.Text) << 8 | byte.Parse(tbxOctet4.Text);
            }
        }

        private IContainer components = null;

        #region Конструкторы
        public FrmSetIpValue(Setting setting)
        {
            InitializeComponent();

            Text = "Присвоение значения настройки";
            labHelpMessage.Text = string.Format("Задать значение для настройки \"{0}\": {1}", setting.Name, setting.Description);
            TuneForm(setting);
        }

        /// <summary>
        /// The initial octets come from the first setting.
        /// </summary>
        public FrmSetIpValue(List<Setting> lstSettings)
        {
            InitializeComponent();

            Text = "Присвоение значений для группы настроек";
            labHelpMessage.Text = string.Format("Задать значение для группы настроек в количестве {0} штук", lstSettings.Count);
            // An empty list makes this index throw.
            TuneForm(lstSettings[0]);
        }

        private void TuneForm(Setting setting)
        {
            TextBox[] octets = { tbxOctet1, tbxOctet2, tbxOctet3, tbxOctet4 };
            // The setting shows its value as "a.b.c.d"; with no value every octet starts at "0".
            string[] parts = setting.HasCurrentValue ? setting.StringCurrentValue.Split('.') : new[] { "0", "0", "0", "0" };
            for (int i = 0; i < octets.Length; i++)
            {
                octets[i].Text = parts[i];
                // MaxLength 3 allows three characters, so the 0..255 range is checked in Apply,
                // not here.
                octets[i].KeyPress += (sender, args) => TextBoxInputCheck.CheckInput(sender as TextBox, args, InputValueType.UnsignedInt);
            }
            tbxOctet1.Select();
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            if (keyData == Keys.Return)
            {
                btnApply.PerformClick();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Each octet must be 0..255; otherwise a message is shown and the dialog stays open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            byte octet;
            foreach (TextBox tbx in new[] { tbxOctet1, tbxOctet2, tbxOctet3, tbxOctet4 })
            {
                // An empty box or "256" fails byte.TryParse, and the check stops at the first bad
                // octet.
                if (!byte.TryParse(tbx.Text, out octet)) { MessageBox.Show("Недопустимое значение."); return; }
            }
            Tag = ValueForSet;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Box i sits at x = 115 + 84i and is 70 wide. Box 0 therefore ends at 185, and its dot at
        /// 187 falls in the gap before box 1 at 199.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            btnApply = new Button();
            btnCancel = new Button();
            labHelpMessage = new Label();
            tbxOctet1 = new TextBox();
            tbxOctet2 = new TextBox();
            tbxOctet3 = new TextBox();
            tbxOctet4 = new TextBox();
            labDot1 = new Label();
            labDot2 = new Label();
            labDot3 = new Label();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            label1.Location = new Point(12, 56);
            label1.Name = "label1";
            label1.Size = new Size(76, 16);
            label1.TabIndex = 0;
            label1.Text = "Значение:";
            // btnApply
            btnApply.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnApply.Location = new Point(192, 81);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(119, 36);
            btnApply.TabIndex = 5;
            btnApply.Text = "Применить";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new EventHandler(btnApply_Click);
            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            btnCancel.Location = new Point(317, 81);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(119, 36);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Отмена";
            btnCancel.UseVisualStyleBackColor = true;
            // labHelpMessage
            labHelpMessage.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            labHelpMessage.ForeColor = SystemColors.HotTrack;
            labHelpMessage.Location = new Point(12, 9);
            labHelpMessage.Name = "labHelpMessage";
            labHelpMessage.Size = new Size(424, 41);
            labHelpMessage.TabIndex = 7;
            labHelpMessage.Text = "label2";
            labHelpMessage.TextAlign = ContentAlignment.MiddleCenter;
            // tbxOctet1 … tbxOctet4, with a dot between each two
            TextBox[] octets = { tbxOctet1, tbxOctet2, tbxOctet3, tbxOctet4 };
            Label[] dots = { labDot1, labDot2, labDot3 };
            for (int i = 0; i < octets.Length; i++)
            {
                octets[i].Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
                octets[i].Location = new Point(115 + 84 * i, 53);
                octets[i].MaxLength = 3;
                octets[i].Name = "tbxOctet" + (i + 1);
                octets[i].Size = new Size(70, 22);
                octets[i].TabIndex = 1 + i;
                octets[i].TextAlign = HorizontalAlignment.Center;
                Controls.Add(octets[i]);
                if (i < dots.Length)
                {
                    dots[i].AutoSize = true;
                    dots[i].Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
                    dots[i].Location = new Point(187 + 84 * i, 56);
                    dots[i].Name = "labDot" + (i + 1);
                    dots[i].Size = new Size(10, 16);
                    dots[i].Text = ".";
                    Controls.Add(dots[i]);
                }
            }
            // FrmSetIpValue
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(449, 123);
            Controls.Add(labHelpMessage);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmSetIpValue";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "1";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
