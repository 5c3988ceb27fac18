/*
 * Attached Enable property that turns a TextBox into a score entry cell. Escape asks the bound
 * ScorePresentationViewModel to restore its initial value. Every text change is validated: a Tag
 * of "e" selects the element rule, and anything else selects the component rule. When an entry is
 * complete, the text is normalised and focus moves to the next element; if that element is a
 * TextBox, its text is selected so typing replaces it. Invalid input is cleared.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails;

namespace MelbeVex.Ui.RunSegment
{
    public class ValidateAndNextCellBehavior
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached(
                "Enable",
                typeof(bool),
                typeof(ValidateAndNextCellBehavior),
                new PropertyMetadata(false, OnEnabled));

        public static bool GetEnable(DependencyObject element)
        {
            return (bool)element.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject element, bool value)
        {
            element.SetValue(EnableProperty, value);
        }

        private static void OnEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a TextBox are ignored.
            if (!(d is TextBox textBox))
            {
                return;
            }

            textBox.KeyUp += (sender, args) =>
            {
                if (args.Key != Key.Escape)
                {
                    return;
                }

                (textBox.DataContext as ScorePresentationViewModel)?.ResetToInitialValue();
            };

            textBox.TextChanged += (sender, args) =>
            {
                if (textBox.Tag != null && textBox.Tag.ToString().Equals("e"))
                {
                    ValidateElementInput(textBox);
                }
                else
                {
                    ValidateComponentInput(textBox);
                }
            };
        }

        /// <summary>
        /// Accepts a component score typed as two digits or as digit, point, digit, and completes
        /// it to a quarter step with two decimals. Writing textBox.Text raises TextChanged again
        /// with a 4 or 5 character text. That text matches no branch, so the nested call leaves
        /// focus alone and only the outer call moves it.
        /// </summary>
        private static void ValidateComponentInput(TextBox textBox)
        {
            var shouldMoveFocusTowardsNextCell = false;

            var text = textBox.Text;

            // A lone sign, like any single character, waits for more input.
            if (text.Length == 1)
            {
                if (text[0] == '+' || text[0] == '-')
                {
                    shouldMoveFocusTowardsNextCell = false;
                }
            }

            // Two digits are read as tenths: "72" becomes "7.25", "75" becomes "7.50", "90"
            // becomes "9.00", and "10" is kept whole as "10.00". A last digit other than 0, 2, 5
            // or 7, as in "83", clears the box. A trailing point such as "7." waits for a third
            // character.
            if (text.Length == 2)
            {
                if (text.EndsWith("."))
                {
                    shouldMoveFocusTowardsNextCell = false;
                }
                else
                {
                    // Only digits and a decimal point parse here; text such as "ab" is cleared.
                    if (!double.TryParse(text, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo,
                        out var doubleResult))
                    {
                        textBox.Clear();
                    }
                    else
                    {
                        if (doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("2") ||
                            doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("7"))
                        {
                            shouldMoveFocusTowardsNextCell = true;
                            textBox.Text = (doubleResult / 10).ToString("0.0",
                                               CultureInfo.InvariantCulture) + "5";
                        }
                        else if (doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("5"))
                        {
                            textBox.Text = (doubleResult / 10).ToString("F2",
                                CultureInfo.InvariantCulture);
                            shouldMoveFocusTowardsNextCell = true;
                        }
                        else if (doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("0"))
                        {
                            textBox.Text = (int)doubleResult == 10
                                ? doubleResult.ToString("F2",
                                    CultureInfo.InvariantCulture)
                                : (doubleResult / 10).ToString("F2",
                                    CultureInfo.InvariantCulture);
                            shouldMoveFocusTowardsNextCell = true;
                        }
                        else
                        {
                            textBox.Clear();
                        }
                    }
                }
            }

            // Digit, point, digit: "7.2" becomes "7.25" and "6.5" becomes "6.50". "6.0" parses to
            // 6, whose one-character form gives "6.00". "6.3" is cleared. Three characters without
            // a point in second place are left unchanged.
            if (text.Length == 3)
            {
                if (text[1].Equals('.'))
                {
                    if (!double.TryParse(text, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo,
                        out var doubleResult))
                    {
                        textBox.Clear();
                    }
                    else
                    {
                        if (doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("2") ||
                            doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("7"))
                        {
                            shouldMoveFocusTowardsNextCell = true;
                            textBox.Text += "5";
                        }
                        else if (doubleResult.ToString(CultureInfo.InvariantCulture).EndsWith("5"))
                        {
                            textBox.Text = doubleResult.ToString("F2", CultureInfo.InvariantCulture);
                            shouldMoveFocusTowardsNextCell = true;
                        }
                        else if (doubleResult.ToString(CultureInfo.InvariantCulture).Length == 1)
                        {
                            textBox.Text = doubleResult.ToString("F2", CultureInfo.InvariantCulture);
                            shouldMoveFocusTowardsNextCell = true;
                        }
                        else
                        {
                            textBox.Clear();
                        }
                    }
                }
            }

            if (!shouldMoveFocusTowardsNextCell)
            {
                return;
            }

            // Moves to the next element in tab order.
            var tReq = new TraversalRequest(FocusNavigationDirection.Next);
            textBox.MoveFocus(tReq);

            (Keyboard.FocusedElement as TextBox)?.SelectAll();
        }

        /// <summary>
        /// Accepts an element value of at most 5 either way, parsed with the current culture and
        /// allowing a sign. A lone "+" or "-" waits and unparseable text is cleared. For example,
        /// "-3" moves on, while "6" stays with its text selected for retyping. A leading plus is
        /// removed from the text.
        /// </summary>
        private static void ValidateElementInput(TextBox textBox)
        {
            bool shouldMoveFocusTowardsNextCell;

            var text = textBox.Text;

            if (text.Length == 1 && (text[0] == '+' || text[0] == '-'))
            {
                shouldMoveFocusTowardsNextCell = false;
            }
            else if (!double.TryParse(text, out var doubleResult))
            {
                shouldMoveFocusTowardsNextCell = false;
                textBox.Clear();
            }
            else
            {
                shouldMoveFocusTowardsNextCell = !(Math.Abs(doubleResult) > 5);

                if (text.StartsWith("+"))
                {
                    textBox.Text = text.Substring(1);
                }
            }

            if (!shouldMoveFocusTowardsNextCell)
            {
                // A lone sign is left unselected, so the next digit is typed after it instead of
                // replacing it.
                if (text.Length == 1)
                {
                    if (text[0] == '+' || text[0] == '-')
                    {
                        return;
                    }
                }

                textBox.SelectAll();

                return;
            }

            var tReq = new TraversalRequest(FocusNavigationDirection.Next);
            textBox.MoveFocus(tReq);

            (Keyboard.FocusedElement as TextBox)?.SelectAll();
        }
    }
}
