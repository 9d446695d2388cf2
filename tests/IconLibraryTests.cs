/*
 * Tests the Icon_Library controls by calling the protected mouse handlers of their named child
 * controls through reflection instead of moving a real pointer. Each test builds a fresh control
 * and hooks its events into local counters or lists. It then drives clicks or a down, move and up
 * drag, and checks the resulting Value or sliderNum and how often each event fired. The
 * Menu_slider test places the screen cursor with Cursor.Position and passes no x offset at all.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Icon_Library;
using Xunit;

namespace Tests
{
    // The image buttons and sliders the screens are made of, driven through their own mouse handlers.
    public class IconLibraryTests
    {
        // Raises a mouse event on a child part of a control as the pointer would.
        private static void Mouse(Control parent, string part, string onEvent, int x = 0)
        {
            // Looks the child up by its Name in Controls; a misspelt part gives null, and the
            // reflective call below then throws.
            Control c = parent.Controls[part];
            // OnMouseClick, OnMouseDown and the others are protected on Control, so the lookup
            // needs NonPublic on the base type. The arguments always carry the left button, one
            // click, a y of 5 and the given x.
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
        }

        [Fact]
        public void PicturesLoadFromTheLibraryResources()
        {
            var icon = new Icon5();
            icon.changeImageType(Icon5.ImageType.ENABLE);
            Assert.Equal(new Size(1, 1), icon.BackgroundImage.Size);
            var sw = new Switch { SwitchType = Switch.SwitchName.OK_on };
            sw.changeImageType(Switch.ImageType.cutomImage);
            Assert.NotNull(sw.BackgroundImage);
        }

        [Fact]
        public void CustomSliderRightArrowStepsUpAndStopsAtMaximum()
        {
            var slider = new Custom_slider { Maximum = 3 };
            var seen = new List<int>();
            int clicks = 0;
            slider.ValueChanged += (s, e) => seen.Add(slider.Value);
            slider.RightClick += (s, e) => clicks++;

            // The slider starts at 0, so three of the five clicks reach 3 and the last two change
            // nothing. RightClick still fires on every click.
            for (int i = 0; i < 5; i++)
                Mouse(slider, "slider_right", "OnMouseClick");

            Assert.Equal(new[] { 1, 2, 3 }, seen);
            Assert.Equal(5, clicks);
            // An assignment above Maximum is clamped, so 99 becomes 3.
            slider.Value = 99;
            Assert.Equal(3, slider.Value);
        }

        [Fact]
        public void CustomSliderWithValueListLandsOnItsEntries()
        {
            var slider = new Custom_slider { Maximum = 100, ValueList = new[] { 5, 10, 15, 20, 30, 40, 50, 60, 70, 80, 90, 95 } };
            slider.Value = 5;
            // 5 is the first entry, so a left click has no lower entry to move to and the value
            // stays 5.
            Mouse(slider, "slider_left", "OnMouseClick");
            Assert.Equal(5, slider.Value);
            Mouse(slider, "slider_right", "OnMouseClick");
            Assert.Equal(10, slider.Value);

            // dragging the thumb 50 of the 155 track pixels moves about 32 units: the nearest entry is 40
            bool released = false;
            slider.SliderMouseUp += (s, e) => released = true;
            Mouse(slider, "slider_top", "OnMouseDown", 2);
            Mouse(slider, "slider_top", "OnMouseMove", 52);
            Mouse(slider, "slider_top", "OnMouseUp", 52);
            Assert.Equal(40, slider.Value);
            Assert.True(released);

            // With SliderEnabled false the arrow no longer moves the value.
            slider.SliderEnabled = false;
            Mouse(slider, "slider_right", "OnMouseClick");
            Assert.Equal(40, slider.Value);
        }

        [Fact]
        public void MenuSliderValueFollowsTheDraggedThumbWithinItsRange()
        {
            var slider = new Menu_slider { MenuType = Menu_slider.MenuName.dark_level };
            int ups = 0;
            slider.slider_Up += (s, e) => ups++;
            Point start = new Point(300, 300);

            // The test passes x as 0 in every event, so the drag is measured from the screen
            // cursor, which is placed before the press.
            Cursor.Position = start;
            Mouse(slider, "slider_top", "OnMouseDown");
            // Dark Level moves one unit per 8 pixels
            Cursor.Position = new Point(start.X + 16, start.Y);
            Mouse(slider, "slider_top", "OnMouseMove");
            Assert.Equal(2, slider.sliderNum);
            // 26 pixels is three whole steps, though not a multiple of 8
            Cursor.Position = new Point(start.X + 26, start.Y);
            Mouse(slider, "slider_top", "OnMouseMove");
            Assert.Equal(3, slider.sliderNum);
            // 200 pixels left would be 25 steps at 8 pixels each, but the value stops at -7, the
            // lower end of the Dark Level range.
            Cursor.Position = new Point(start.X - 200, start.Y);
            Mouse(slider, "slider_top", "OnMouseMove");
            Assert.Equal(-7, slider.sliderNum);
            // slider_Up counts releases only, so the single release gives 1 and the moves add
            // nothing.
            Mouse(slider, "slider_top", "OnMouseUp");
            Assert.Equal(1, ups);
        }
    }
}
