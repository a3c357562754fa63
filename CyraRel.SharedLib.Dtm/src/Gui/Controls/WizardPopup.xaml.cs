/*
 * Hosts a wizard dialog over a translucent mask and lets the user drag the dialog around. Its XAML
 * lays out title lines, a content area, log text and navigation buttons. Dragging works as in the
 * preferences popup: a hidden thumb receives the control's mouse presses, and its drag steps shift
 * the content canvas margin, bounded by the mask size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    /// <summary>
    /// Interaction logic for WizardPopup.xaml
    /// </summary>
    public partial class WizardPopup : UserControl
    {
        public WizardPopup()
        {
            {
                InitializeComponent();
                // Zero size keeps the thumb invisible; it only serves to turn presses into
                // DragDelta events.
                Thumb thumb = new Thumb();
                thumb.Width = 0;
                thumb.Height = 0;
                this.ContentCanvas.Children.Add(thumb);
                this.MouseLeftButtonDown += (sender, e) =>
                {
                    thumb.RaiseEvent(e);
                };

                thumb.DragDelta += (sender, e) =>
                {
                    double wRestriction = LockMask.ActualWidth - ContentCanvas.ActualWidth - 20;
                    double hRestriction = LockMask.ActualHeight - ContentCanvas.ActualHeight - 20;
                    double deltaLeft = this.ContentCanvas.Margin.Left + e.HorizontalChange;
                    double deltaTop = this.ContentCanvas.Margin.Top + e.VerticalChange;
                    double calWidth = 0;
                    double calHeight = 0;

                    if (deltaLeft > 0)
                        calWidth = (wRestriction > deltaLeft) ? deltaLeft : wRestriction;
                    else
                        calWidth = (-1 * wRestriction < deltaLeft) ? deltaLeft : (-1 * wRestriction);

                    // Each axis is clamped separately. With a mask 600 high and the 400-high
                    // canvas, hRestriction is 180, so dragging to a top margin of 250 stops at
                    // 180, and dragging to -250 stops at -180.
                    if (deltaTop > 0)
                        calHeight = (hRestriction > deltaTop) ? deltaTop : hRestriction;
                    else
                        calHeight = (-1 * hRestriction < deltaTop) ? deltaTop : (-1 * hRestriction);

                    this.ContentCanvas.Margin = new Thickness(calWidth, calHeight, 0, 0);
                };
            }
        }

        public static readonly DependencyProperty PopupViewModelProperty =
            DependencyProperty.Register("PopupViewModel", typeof(Object), typeof(WizardPopup),
            new PropertyMetadata((object)null));

        public WizardPopupViewModel PopupViewModel
        {
            get { return (WizardPopupViewModel)GetValue(PopupViewModelProperty); }
            set { SetValue(PopupViewModelProperty, value); }
        }
    }
}
