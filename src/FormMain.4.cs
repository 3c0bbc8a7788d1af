/*
 * Event handlers for twelve side-by-side strips. Each strip has a numeric picker that names a
 * slot, plus a text box and a vertical scroll bar that show and edit that slot's byte in the
 * shared slotArray. Pressing Return in a text box, pressing a key on a scroll bar or scrolling it
 * writes into slotArray, unless MenuItemSetupMonitoring is checked, and then calls updateOverview
 * for that slot. Leaving a text box, or clicking or confirming a picker, reads the stored byte
 * back into that strip's controls. Each scroll bar runs opposite to its value: a stored byte v
 * appears as Value 255 - v. Picker 1 alone clamps its slot to 1..501, records it as
 * firstSlidebarSlot and drives the Previous/Next buttons, while pickers 2 to 12 fall back to
 * firstSlidebarSlot plus their offset when given a slot outside 1..max_data_slots.
 */
using System;
using System.Windows.Forms;

namespace DMX512control
{
    public partial class FormMain : Form
    {
        #region eventhandler
        /// <summary>
        /// Commits a typed value for strip 1 when Return is pressed; on any other key it only
        /// recomputes numberEntered. Both the slot and the value go through int.Parse, which throws
        /// FormatException for non-numeric text and OverflowException beyond the int range, so both
        /// controls must hold integer text when Return arrives.
        /// </summary>
        private void textBoxValue1_KeyDown(object sender, KeyEventArgs e)
        {
            // TextLength > 0 keeps an empty box away from int.Parse; Return on an empty box just
            // falls through to the checkFixedNumber call.
            if (e.KeyCode == Keys.Return && textBoxValue1.TextLength > 0)
            {
                // The slot comes from the picker's Text rather than its Value and is used as the
                // slotArray index as it stands, with no range check in this handler.
                int selectedSlot = int.Parse(this.numericUpDown1.Text);
                int setValue = int.Parse(textBoxValue1.Text);

                // The write happens only when all three tests pass: the value fits a byte, it
                // differs from the stored byte, and monitoring is off. The range test also stops
                // the byte cast from wrapping; without it, typing 300 would store 44. Typing the
                // value already stored skips the write and the updateOverview call.
                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    // Keeps the bar in step using the inverted mapping; for example, a stored 200
                    // puts the bar at Value 55.
                    this.vScrollBar1.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue1.Text = "";
                }
                // Runs whether or not the value was accepted, so the box always ends up showing
                // what slotArray holds. A rejected entry such as 300 is replaced by the old byte,
                // and an accepted one is rewritten in plain form, so "007" becomes "7".
                textBoxValue1.Text = slotArray[selectedSlot].ToString();
            }
            // Evaluated on every key press, Return included, after any commit above; its result
            // overwrites numberEntered each time.
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Same Return-to-commit logic as strip 1, bound to numericUpDown2, textBoxValue2 and
        /// vScrollBar2.
        /// </summary>
        private void textBoxValue2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue2.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown2.Text);
                int setValue = int.Parse(textBoxValue2.Text);

                // Same three tests as strip 1; an out-of-range, unchanged or monitoring-mode entry
                // leaves slotArray alone and is reverted just below.
                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar2.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue2.Text = "";
                }
                // Always restores the box from slotArray, so a rejected entry disappears on
                // Return.
                textBoxValue2.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 3 version of the Return commit, using numericUpDown3 for the slot and vScrollBar3
        /// for the mirror.
        /// </summary>
        private void textBoxValue3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue3.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown3.Text);
                int setValue = int.Parse(textBoxValue3.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    // For example, a typed 0 moves the bar to Value 255.
                    this.vScrollBar3.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue3.Text = "";
                }
                textBoxValue3.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 4 version; the value is stored and then shown inverted on vScrollBar4.
        /// </summary>
        private void textBoxValue4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue4.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown4.Text);
                int setValue = int.Parse(textBoxValue4.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar4.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue4.Text = "";
                }
                textBoxValue4.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 5 version of the Return commit.
        /// </summary>
        private void textBoxValue5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue5.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown5.Text);
                int setValue = int.Parse(textBoxValue5.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    // For example, a typed 128 places the bar at Value 127.
                    this.vScrollBar5.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue5.Text = "";
                }
                textBoxValue5.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 6 version of the Return commit.
        /// </summary>
        private void textBoxValue6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue6.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown6.Text);
                int setValue = int.Parse(textBoxValue6.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar6.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue6.Text = "";
                }
                textBoxValue6.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 7 version of the Return commit.
        /// </summary>
        private void textBoxValue7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue7.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown7.Text);
                int setValue = int.Parse(textBoxValue7.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar7.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue7.Text = "";
                }
                textBoxValue7.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 8 version of the Return commit.
        /// </summary>
        private void textBoxValue8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue8.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown8.Text);
                int setValue = int.Parse(textBoxValue8.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar8.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue8.Text = "";
                }
                textBoxValue8.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 9 version of the Return commit.
        /// </summary>
        private void textBoxValue9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue9.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown9.Text);
                int setValue = int.Parse(textBoxValue9.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar9.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue9.Text = "";
                }
                textBoxValue9.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 10 version of the Return commit.
        /// </summary>
        private void textBoxValue10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue10.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown10.Text);
                int setValue = int.Parse(textBoxValue10.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar10.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue10.Text = "";
                }
                textBoxValue10.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 11 version of the Return commit.
        /// </summary>
        private void textBoxValue11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue11.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown11.Text);
                int setValue = int.Parse(textBoxValue11.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar11.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue11.Text = "";
                }
                textBoxValue11.Text = slotArray[selectedSlot].ToString();
            }
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Strip 12 version, the last strip; the slot comes from numericUpDown12.
        /// </summary>
        private void textBoxValue12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && textBoxValue12.TextLength > 0)
            {
                int selectedSlot = int.Parse(this.numericUpDown12.Text);
                int setValue = int.Parse(textBoxValue12.Text);

                if (setValue >= 0 && setValue <= 255 && (byte)setValue != slotArray[selectedSlot]
                    && !this.MenuItemSetupMonitoring.Checked)
                {
                    slotArray[selectedSlot] = (byte)setValue;
                    this.vScrollBar12.Value = 255 - slotArray[selectedSlot];
                    updateOverview(selectedSlot);
                    textBoxValue12.Text = "";
                }
                textBoxValue12.Text = slotArray[selectedSlot].ToString();
            }
            // As with every strip, numberEntered is recomputed for each key, not only Return.
            this.numberEntered = checkFixedNumber(e);
        }

        /// <summary>
        /// Discards any edit left uncommitted when focus leaves the box. The text is reset from
        /// slotArray for the slot picker 1 currently names, so a typed value reaches slotArray only
        /// through Return in the KeyDown handler.
        /// </summary>
        private void textBoxValue1_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown1.Text);
            textBoxValue1.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 2's box to the stored byte on leaving, as for strip 1.
        /// </summary>
        private void textBoxValue2_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown2.Text);
            textBoxValue2.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 3's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue3_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown3.Text);
            textBoxValue3.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 4's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue4_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown4.Text);
            textBoxValue4.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 5's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue5_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown5.Text);
            textBoxValue5.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 6's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue6_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown6.Text);
            textBoxValue6.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 7's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue7_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown7.Text);
            textBoxValue7.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 8's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue8_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown8.Text);
            textBoxValue8.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 9's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue9_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown9.Text);
            textBoxValue9.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 10's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue10_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown10.Text);
            textBoxValue10.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 11's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue11_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown11.Text);
            textBoxValue11.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Resets strip 12's box to the stored byte on leaving.
        /// </summary>
        private void textBoxValue12_Leave(object sender, EventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown12.Text);
            textBoxValue12.Text = slotArray[selectedSlot].ToString();
        }

        /// <summary>
        /// Handles a key press on strip 1's scroll bar by reading the bar's current Value back into
        /// slotArray. Unlike the Scroll handler, it does not refresh the slot name or call
        /// updateRadioButtons.
        /// </summary>
        private void vScrollBar1_KeyDown(object sender, KeyEventArgs e)
        {
			// Uses int.Parse on the picker text, so the picker must hold an integer for any key on
			// the bar to be handled.
			int selectedSlot = int.Parse(this.numericUpDown1.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            // Inverts the bar position into a byte: Value 0 stores 255, Value 255 stores 0,
	            // and Value 100 stores 155. The cast keeps the number intact only while Value lies
	            // within 0..255.
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar1.Value);
    	        textBoxValue1.Text = slotArray[selectedSlot].ToString();
			}
            // Called even in monitoring mode, when slotArray was not written, so the overview is
            // refreshed for this slot either way.
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 2 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar2_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown2.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar2.Value);
    	        textBoxValue2.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 3 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar3_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown3.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar3.Value);
    	        textBoxValue3.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 4 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar4_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown4.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar4.Value);
    	        textBoxValue4.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 5 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar5_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown5.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar5.Value);
    	        textBoxValue5.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 6 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar6_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown6.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar6.Value);
    	        textBoxValue6.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 7 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar7_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown7.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar7.Value);
    	        textBoxValue7.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 8 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar8_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown8.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar8.Value);
    	        textBoxValue8.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 9 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar9_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown9.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar9.Value);
    	        textBoxValue9.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 10 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar10_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown10.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar10.Value);
    	        textBoxValue10.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 11 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar11_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown11.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar11.Value);
    	        textBoxValue11.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Strip 12 version of the scroll-bar key handler.
        /// </summary>
        private void vScrollBar12_KeyDown(object sender, KeyEventArgs e)
        {
			int selectedSlot = int.Parse(this.numericUpDown12.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
	            slotArray[selectedSlot] = (byte)(255 - this.vScrollBar12.Value);
    	        textBoxValue12.Text = slotArray[selectedSlot].ToString();
			}
            // Refreshes the overview regardless of monitoring, as on the other strips.
            updateOverview(selectedSlot);
        }

        /// <summary>
        /// Runs on every movement of strip 1's bar. Besides the write and the overview refresh, it
        /// refreshes the slot name and calls updateRadioButtons with strip number 1, the same
        /// number picker 1's Click handler passes.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown1.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	// Same inverted mapping as the key handler. In monitoring mode the bar can move
            	// while slotArray and the text box stay unchanged.
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar1.Value);
            	textBoxValue1.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            // The argument is the strip number 1..12, not the slot index held in selectedSlot.
            updateRadioButtons(1);
        }

        /// <summary>
        /// Strip 2 version of the scroll handler; updateRadioButtons receives 2.
        /// </summary>
        private void vScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown2.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar2.Value);
            	textBoxValue2.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(2);
        }

        /// <summary>
        /// Strip 3 version of the scroll handler; updateRadioButtons receives 3.
        /// </summary>
        private void vScrollBar3_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown3.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar3.Value);
            	textBoxValue3.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(3);
        }

        /// <summary>
        /// Strip 4 version of the scroll handler; updateRadioButtons receives 4.
        /// </summary>
        private void vScrollBar4_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown4.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar4.Value);
            	textBoxValue4.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(4);
        }

        /// <summary>
        /// Strip 5 version of the scroll handler; updateRadioButtons receives 5.
        /// </summary>
        private void vScrollBar5_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown5.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar5.Value);
            	textBoxValue5.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(5);
        }

        /// <summary>
        /// Strip 6 version of the scroll handler; updateRadioButtons receives 6.
        /// </summary>
        private void vScrollBar6_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown6.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar6.Value);
            	textBoxValue6.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(6);
        }

        /// <summary>
        /// Strip 7 version of the scroll handler; updateRadioButtons receives 7.
        /// </summary>
        private void vScrollBar7_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown7.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar7.Value);
            	textBoxValue7.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(7);
        }

        /// <summary>
        /// Strip 8 version of the scroll handler; updateRadioButtons receives 8.
        /// </summary>
        private void vScrollBar8_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown8.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar8.Value);
            	textBoxValue8.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(8);
        }

        /// <summary>
        /// Strip 9 version of the scroll handler; updateRadioButtons receives 9.
        /// </summary>
        private void vScrollBar9_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown9.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar9.Value);
            	textBoxValue9.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(9);
        }

        /// <summary>
        /// Strip 10 version of the scroll handler; updateRadioButtons receives 10.
        /// </summary>
        private void vScrollBar10_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown10.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar10.Value);
            	textBoxValue10.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(10);
        }

        /// <summary>
        /// Strip 11 version of the scroll handler; updateRadioButtons receives 11.
        /// </summary>
        private void vScrollBar11_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown11.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar11.Value);
            	textBoxValue11.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(11);
        }

        /// <summary>
        /// Strip 12 version of the scroll handler; updateRadioButtons receives 12.
        /// </summary>
        private void vScrollBar12_Scroll(object sender, ScrollEventArgs e)
        {
            int selectedSlot = int.Parse(this.numericUpDown12.Text);
			if(!this.MenuItemSetupMonitoring.Checked) {
            	slotArray[selectedSlot] = (byte)(255 - this.vScrollBar12.Value);
            	textBoxValue12.Text = slotArray[selectedSlot].ToString();
			}
            updateOverview(selectedSlot);
            updateSlotName(selectedSlot);
            updateRadioButtons(12);
        }

        /// <summary>
        /// A click on picker 1 sets the anchor for the whole row: the slot it names becomes
        /// firstSlidebarSlot, and the Previous/Next buttons are enabled or disabled to match before
        /// strip 1's controls are loaded.
        /// </summary>
        private void numericUpDown1_Click(object sender, EventArgs e)
        {
            // Clears the shared slot-name box first; it is refilled by updateSlotName only when
            // the picker holds text.
            textBoxSlotName.Text = "";
            // Skips the parse for empty text, which int.Parse would reject.
            if (this.numericUpDown1.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown1.Text);
                // Clamps the slot to 1..501. 501 is 513 - 12, the highest first slot for which
                // firstSlidebarSlot + 11, the offset picker 12 falls back to, stays at 512. For
                // example, 600 becomes 501 and 0 becomes 1, and the corrected number is written
                // back so the picker shows the slot actually used.
                if (selectedSlot < 1)
                {
                    selectedSlot = 1;
                    this.numericUpDown1.Text = selectedSlot.ToString();
                }
                else if (selectedSlot > (513 - 12))
                {
                    selectedSlot = (513 - 12);
                    this.numericUpDown1.Text = selectedSlot.ToString();
                }
                // firstSlidebarSlot is the base that pickers 2 to 12 add their offsets to when
                // they receive a slot out of range.
                firstSlidebarSlot = selectedSlot;
                // Both buttons are first enabled and then selectively disabled. Previous goes off
                // only at slot 1, and Next only at 501 or above, which after clamping means
                // exactly 501.
                this.buttonPrevious.Enabled = true;
                if (firstSlidebarSlot == 1) { this.buttonPrevious.Enabled = false; }
                this.buttonNext.Enabled = true;
                if (firstSlidebarSlot >= (513 - 12)) { this.buttonNext.Enabled = false; }

                textBoxValue1.Text = slotArray[selectedSlot].ToString();
                // Puts strip 1's bar at 255 minus the stored byte; for example, a byte of 10 gives
                // Value 245.
                this.vScrollBar1.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            // Called even when the picker is empty, so the radio buttons follow strip 1 on every
            // click.
            updateRadioButtons(1);
        }

        /// <summary>
        /// A click on picker 2 loads that slot's stored byte into strip 2's box and bar and shows
        /// the slot's name. Unlike picker 1, it neither clamps the slot nor changes
        /// firstSlidebarSlot, so the picker text is used directly as the slotArray index.
        /// </summary>
        private void numericUpDown2_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown2.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown2.Text);
                textBoxValue2.Text = slotArray[selectedSlot].ToString();
                // For example, a byte of 0 puts the bar at Value 255.
                this.vScrollBar2.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            // Strip number 2 is passed even when the picker is empty.
            updateRadioButtons(2);
        }

        /// <summary>
        /// Picker 3 click: loads the named slot into strip 3 without clamping, then passes 3 to
        /// updateRadioButtons.
        /// </summary>
        private void numericUpDown3_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown3.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown3.Text);
                textBoxValue3.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar3.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(3);
        }

        /// <summary>
        /// Picker 4 click: loads the named slot into strip 4 without clamping.
        /// </summary>
        private void numericUpDown4_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown4.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown4.Text);
                textBoxValue4.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar4.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(4);
        }

        /// <summary>
        /// Picker 5 click: loads the named slot into strip 5 without clamping.
        /// </summary>
        private void numericUpDown5_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown5.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown5.Text);
                textBoxValue5.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar5.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(5);
        }

        /// <summary>
        /// Picker 6 click: loads the named slot into strip 6 without clamping.
        /// </summary>
        private void numericUpDown6_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown6.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown6.Text);
                textBoxValue6.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar6.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(6);
        }

        /// <summary>
        /// Picker 7 click: loads the named slot into strip 7 without clamping.
        /// </summary>
        private void numericUpDown7_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown7.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown7.Text);
                textBoxValue7.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar7.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(7);
        }

        /// <summary>
        /// Picker 8 click: loads the named slot into strip 8 without clamping.
        /// </summary>
        private void numericUpDown8_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown8.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown8.Text);
                textBoxValue8.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar8.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(8);
        }

        /// <summary>
        /// Picker 9 click: loads the named slot into strip 9 without clamping.
        /// </summary>
        private void numericUpDown9_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown9.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown9.Text);
                textBoxValue9.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar9.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(9);
        }

        /// <summary>
        /// Picker 10 click: loads the named slot into strip 10 without clamping.
        /// </summary>
        private void numericUpDown10_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown10.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown10.Text);
                textBoxValue10.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar10.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(10);
        }

        /// <summary>
        /// Picker 11 click: loads the named slot into strip 11 without clamping.
        /// </summary>
        private void numericUpDown11_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown11.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown11.Text);
                textBoxValue11.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar11.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(11);
        }

        /// <summary>
        /// Picker 12 click: loads the named slot into strip 12 without clamping, then passes 12 to
        /// updateRadioButtons.
        /// </summary>
        private void numericUpDown12_Click(object sender, EventArgs e)
        {
            textBoxSlotName.Text = "";
            if (this.numericUpDown12.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown12.Text);
                textBoxValue12.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar12.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
            updateRadioButtons(12);
        }

        /// <summary>
        /// Return on picker 1 applies the same 1..501 clamp as its Click handler, records
        /// firstSlidebarSlot and passes the slot to initSlaveControlWindow. Unlike the Click
        /// handler, it does not touch the Previous/Next buttons or call updateRadioButtons.
        /// </summary>
        private void numericUpDown1_KeyDown(object sender, KeyEventArgs e)
        {
            // The slot-name box is cleared on every key, not only Return, so typing digits empties
            // it until Return fills it again.
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown1.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown1.Text);
                // Same bounds as the Click handler: below 1 becomes 1, above 501 becomes 501, and
                // the picker is rewritten to match.
                if (selectedSlot < 1)
                {
                    selectedSlot = 1;
                    this.numericUpDown1.Text = selectedSlot.ToString();
                }
                else if (selectedSlot > (513 - 12))
                {
                    selectedSlot = (513 - 12);
                    this.numericUpDown1.Text = selectedSlot.ToString();
                }
                firstSlidebarSlot = selectedSlot;
                // firstSlidebarSlot is assigned before this call, so the field and the argument
                // hold the same slot when initSlaveControlWindow runs.
                initSlaveControlWindow(selectedSlot);
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Return on picker 2 loads the named slot into strip 2. A slot outside 1..max_data_slots
        /// is replaced by firstSlidebarSlot + 1; for example, with firstSlidebarSlot at 20,
        /// entering 0 yields 21, and the picker is rewritten to show 21.
        /// </summary>
        private void numericUpDown2_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown2.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown2.Text);
                // The bound here is max_data_slots rather than picker 1's 501, and the replacement
                // slot is not checked again; for example, firstSlidebarSlot 501 gives 502.
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 1;
                    this.numericUpDown2.Text = selectedSlot.ToString();
                }
                // The stored byte for the chosen or replacement slot fills the box, and its
                // inverse sets the bar.
                textBoxValue2.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar2.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 2; for example, firstSlidebarSlot 1 gives slot 3.
        /// </summary>
        private void numericUpDown3_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown3.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown3.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 2;
                    this.numericUpDown3.Text = selectedSlot.ToString();
                }
                textBoxValue3.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar3.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 3; for example, firstSlidebarSlot 1 gives slot 4.
        /// </summary>
        private void numericUpDown4_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown4.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown4.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 3;
                    this.numericUpDown4.Text = selectedSlot.ToString();
                }
                textBoxValue4.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar4.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 4; for example, firstSlidebarSlot 100 gives slot
        /// 104.
        /// </summary>
        private void numericUpDown5_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown5.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown5.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 4;
                    this.numericUpDown5.Text = selectedSlot.ToString();
                }
                textBoxValue5.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar5.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 5; for example, firstSlidebarSlot 100 gives slot
        /// 105.
        /// </summary>
        private void numericUpDown6_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown6.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown6.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 5;
                    this.numericUpDown6.Text = selectedSlot.ToString();
                }
                textBoxValue6.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar6.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 6; for example, firstSlidebarSlot 100 gives slot
        /// 106.
        /// </summary>
        private void numericUpDown7_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown7.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown7.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 6;
                    this.numericUpDown7.Text = selectedSlot.ToString();
                }
                textBoxValue7.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar7.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 7; for example, firstSlidebarSlot 100 gives slot
        /// 107.
        /// </summary>
        private void numericUpDown8_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown8.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown8.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 7;
                    this.numericUpDown8.Text = selectedSlot.ToString();
                }
                textBoxValue8.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar8.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2 with fallback offset 8; for example, firstSlidebarSlot 100 gives slot
        /// 108.
        /// </summary>
        private void numericUpDown9_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown9.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown9.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    selectedSlot = firstSlidebarSlot + 8;
                    this.numericUpDown9.Text = selectedSlot.ToString();
                }
                textBoxValue9.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar9.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2; the fallback offset is 9.
        /// </summary>
        private void numericUpDown10_KeyDown(object sender, KeyEventArgs e)
        {
            // Clears the slot-name box on every key, as the other pickers do.
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown10.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown10.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    // For example, firstSlidebarSlot 501 gives slot 510.
                    selectedSlot = firstSlidebarSlot + 9;
                    this.numericUpDown10.Text = selectedSlot.ToString();
                }
                textBoxValue10.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar10.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2; the fallback offset is 10.
        /// </summary>
        private void numericUpDown11_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown11.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown11.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    // For example, firstSlidebarSlot 501 gives slot 511.
                    selectedSlot = firstSlidebarSlot + 10;
                    this.numericUpDown11.Text = selectedSlot.ToString();
                }
                textBoxValue11.Text = slotArray[selectedSlot].ToString();
                this.vScrollBar11.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }

        /// <summary>
        /// Same as picker 2; the fallback offset is 11.
        /// </summary>
        private void numericUpDown12_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxSlotName.Text = "";
            if (e.KeyCode == Keys.Return && this.numericUpDown12.Text != "")
            {
                int selectedSlot = int.Parse(this.numericUpDown12.Text);
                if (selectedSlot < 1 || selectedSlot > max_data_slots)
                {
                    // For example, firstSlidebarSlot 501 gives slot 512, the slot that the 513 -
                    // 12 limit on picker 1 lines up with.
                    selectedSlot = firstSlidebarSlot + 11;
                    this.numericUpDown12.Text = selectedSlot.ToString();
                }
                textBoxValue12.Text = slotArray[selectedSlot].ToString();
                // Sets strip 12's bar to 255 minus the byte now shown in its box.
                this.vScrollBar12.Value = 255 - slotArray[selectedSlot];
                updateSlotName(selectedSlot);
            }
        }
        #endregion
    }
}
