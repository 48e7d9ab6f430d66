/*
 * KeyPress filters that restrict what can be typed into a TextBox: unsigned, signed and decimal
 * numbers, hex of up to four digits, and binary digits. Each builds a rejected flag and writes it
 * to e.Handled, and the hex filters also rewrite e.KeyChar so lowercase letters and Cyrillic keys
 * typed on the same physical keys become uppercase A–F. Character code 8 is backspace, which every
 * mode lets through.
 */
using System.Windows.Forms;

namespace SettingsValuesExchange
{
    /// <summary>
    /// KeyPress filters. Setting e.Handled to true drops the typed character.
    /// </summary>
    public static class TextBoxInputCheck
    {
        /// <summary>
        /// Chooses the rule by mode; a mode with no case leaves every key accepted.
        /// </summary>
        public static void CheckInput(TextBox textBox, KeyPressEventArgs e, InputValueType mode)
        {
            bool rejected = false;

            // разрешение для клавиш: удалить, backspace, home, end, стрелка назад, стрелка вперёд, табуляция
            // разрешение ввода: цифры, -, ,
            char ch = e.KeyChar;
            switch (mode)
            {
                case InputValueType.UnsignedInt:
                    // цифры ноль и больше, клавиша backspace
                    if (!char.IsDigit(ch) && ch != 8) rejected = true;
                    break;
                case InputValueType.Int:
                    // A minus sign passes only while the box is still empty, so it can only be the
                    // first character.
                    if (textBox.Text.Length > 0)
                    {
                        if (!char.IsDigit(ch) && ch != 8) rejected = true;
                    }
                    else
                    { // только при вводе первого символа
                        if (!char.IsDigit(ch) && ch != '-' && ch != 8) rejected = true;
                    }
                    break;
                case InputValueType.Float:
                    // A second separator is rejected, whether comma or period, and a separator
                    // right after a lone "-" is rejected too.
                    if (textBox.Text.Length != 0)
                    {
                        // только при существующей точке или запятой в строке
                        if ((textBox.Text.IndexOf(",") >= 0 || textBox.Text.IndexOf(".") >= 0) &&
                            (ch == ',' || ch == '.'))
                        {
                            rejected = true;
                        }
                        else if (textBox.Text.IndexOf("-") == 0 && textBox.Text.Length == 1 &&
                            (ch == ',' || ch == '.'))
                        {
                            rejected = true;
                        }
                        else
                        {
                            rejected = !char.IsDigit(ch) && ch != '-' && ch != '.' && ch != ',' && ch != 8;
                        }
                    }
                    else
                        rejected = !char.IsDigit(ch) && ch != '-' && ch != 8;
                    break;
                case InputValueType.HexValue:
                    // Each Latin letter A–F and the Cyrillic letter on the same key of a Russian
                    // layout are turned into the uppercase Latin letter.
                    if (ch == 'A' || ch == 'a' || ch == 'ф' || ch == 'Ф')
                        ch = e.KeyChar = 'A';
                    if (ch == 'B' || ch == 'b' || ch == 'и' || ch == 'И')
                        ch = e.KeyChar = 'B';
                    if (ch == 'C' || ch == 'c' || ch == 'С' || ch == 'с')
                        ch = e.KeyChar = 'C';
                    if (ch == 'D' || ch == 'd' || ch == 'В' || ch == 'в')
                        ch = e.KeyChar = 'D';
                    if (ch == 'E' || ch == 'e' || ch == 'У' || ch == 'у')
                        ch = e.KeyChar = 'E';
                    if (ch == 'F' || ch == 'f' || ch == 'А' || ch == 'а')
                        ch = e.KeyChar = 'F';

                    if (!char.IsDigit(ch) && ch != 8 && !(ch == 'A') && !(ch == 'B') && !(ch == 'C') && !(ch == 'D') && !(ch == 'E') && !(ch == 'F')) rejected = true;

                    // An accepted key clears the selection first, so the typed character replaces
                    // it and the length check below sees the shortened text.
                    if (textBox.SelectedText.Length > 0 && rejected == false)
                    {
                        textBox.SelectedText = "";
                    }
                    // Text already holding 4 characters rejects any further key except backspace.
                    if (textBox.Text.Length > 3 && ch != 8)
                        rejected = true;
                    break;
            }

            e.Handled = rejected;
        }

        /// <summary>
        /// Same hex rule as the HexValue mode, with a configurable length limit; with the default
        /// 4, a fifth character is refused.
        /// </summary>
        public static void CheckHexInput(TextBox textBox, KeyPressEventArgs e, int maxLength = 4)
        {
            bool rejected = false;

            char ch = e.KeyChar;

            // Некорретные символы заменяются на верные
            if (ch == 'A' || ch == 'a' || ch == 'ф' || ch == 'Ф')
                ch = e.KeyChar = 'A';
            if (ch == 'B' || ch == 'b' || ch == 'и' || ch == 'И')
                ch = e.KeyChar = 'B';
            if (ch == 'C' || ch == 'c' || ch == 'С' || ch == 'с')
                ch = e.KeyChar = 'C';
            if (ch == 'D' || ch == 'd' || ch == 'В' || ch == 'в')
                ch = e.KeyChar = 'D';
            if (ch == 'E' || ch == 'e' || ch == 'У' || ch == 'у')
                ch = e.KeyChar = 'E';
            if (ch == 'F' || ch == 'f' || ch == 'А' || ch == 'а')
                ch = e.KeyChar = 'F';

            if (!char.IsDigit(ch) && ch != 8 && !(ch == 'A') && !(ch == 'B') && !(ch == 'C') && !(ch == 'D') && !(ch == 'E') && !(ch == 'F'))
                rejected = true;

            if (textBox.SelectedText.Length > 0 && rejected == false)
            {
                textBox.SelectedText = "";
            }
            if (textBox.Text.Length > maxLength - 1 && ch != 8)
                rejected = true;

            e.Handled = rejected;
        }

        /// <summary>
        /// Text already holding maxLength characters (8 by default) refuses any key but backspace;
        /// a selection is cleared first when the key is accepted.
        /// </summary>
        public static void CheckBinaryInput(TextBox textBox, KeyPressEventArgs e, int maxLength = 8)
        {
            bool rejected = false;

            char ch = e.KeyChar;

            // Only 0, 1 and backspace pass this check.
            if (ch != '0' && ch != '1' && ch != 8)
                rejected = true;

            if (textBox.SelectedText.Length > 0 && rejected == false)
            {
                textBox.SelectedText = "";
            }
            if (textBox.Text.Length > maxLength - 1 && ch != 8)
                rejected = true;

            e.Handled = rejected;
        }
    }
}
