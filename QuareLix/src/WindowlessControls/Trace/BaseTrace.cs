/*
 * A base for trace controls that paint in one of two colors. TraceColor is the control's
 * ForeColor; HighlightedTraceColor is used while a selectable trace is selected or under the
 * mouse. Each color raises its own change event. Selection changes and mouse enter/leave trigger a
 * repaint so that the new CurrentTraceColor is drawn.
 */
#region Imports
using System;
using System.Drawing;

using ObroTo;
#endregion

namespace QuareLix.WindowlessControls.Trace
{
   public abstract class BaseTrace : WindowlessControl
   {
      #region Events

      public event EventHandler HighlightedTraceColorChanged;
      public event EventHandler TraceColorChanged;

      #endregion

      #region Public properties		
      public Color HighlightedTraceColor
      {
         get
         {
            return mHighlightedTraceColor;
         }
         set
         {
            // Raises the event and repaints only on an actual change. Setting the same color again
            // does nothing.
            if (value != this.HighlightedTraceColor)
            {
               mHighlightedTraceColor = value;
               this.OnHighlightedTraceColorChanged(EventArgs.Empty);
               Refresh();
            }
         }
      }
      public Color TraceColor
      {
         get
         {
            return ForeColor;
         }
         set
         {
            // TraceColorChanged is raised from the OnForeColorChanged override, not from this
            // setter.
            if (value != this.TraceColor)
            {
               ForeColor = value;
            }
         }
      }
      public Color CurrentTraceColor
      {
         get
         {
            // A non-selectable trace keeps the normal color even when it is selected or pointed.
            if (!this.Selectible || !(this.Selected || this.Pointed))
               return TraceColor;
            else
               return HighlightedTraceColor;
         }
      }
      #endregion


      #region Constructor & Initialisation
      public BaseTrace()
      {
         // Traces start non-selectable, so by default they stay in TraceColor until Selectible is
         // set.
         Selectible = false;
         HighlightedTraceColor = RalroroColors.HighlightedTraceColor;
         TraceColor = RalroroColors.TraceColor;
      }
      #endregion


      protected virtual void OnHighlightedTraceColorChanged(EventArgs e)
      {
         if (this.HighlightedTraceColorChanged != null)
            this.HighlightedTraceColorChanged(this, e);
      }
      protected virtual void OnTraceColorChanged(EventArgs e)
      {
         if (this.TraceColorChanged != null)
            this.TraceColorChanged(this, e);
      }


      #region Protected & Private methods
      protected override void OnMouseEnter(EventArgs e)
      {
         base.OnMouseEnter(e);
         // A repaint only matters here when the color can actually change, which requires
         // Selectible.
         if (Selectible)
            Refresh();
      }
      protected override void OnMouseLeave(EventArgs e)
      {
         base.OnMouseLeave(e);
         if (Selectible)
            Refresh();
      }
      protected override void OnSelectedChanged(EventArgs e)
      {
         base.OnSelectedChanged(e);
         Refresh();
      }
      protected override void OnForeColorChanged(EventArgs e)
      {
         base.OnForeColorChanged(e);
         OnTraceColorChanged(e);
      }

      #endregion

      #region Private Members
      private Color mHighlightedTraceColor = Color.Empty;
      #endregion
   }
}
