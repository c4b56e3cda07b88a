/*
 * Keeps a dialog spell checker and an as-you-type spell checker in step once both dependency
 * properties are set. configure subscribes to events of both and hands the as-you-type Options to
 * the dialog. Dialog actions such as add, ignore, change and undo are replayed into the
 * as-you-type control, and its own add and ignore actions are copied to the dialog's checker
 * engine. While the dialog runs, auto-correct in the as-you-type control is paused and later
 * restored. Several handlers redraw underlines at once and again after a short delay, using a
 * background thread that posts the repaint back through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// The design-time label and the 86 by 28 size come from DesignableComponent; there are no
    /// run-time visuals.
    /// </summary>
    [ToolboxItem(true)]
    [DesignTimeVisible(true)]
    [ToolboxBitmap(typeof(Bitmap))]
    [Designer("System.ComponentModel.Design.ComponentDesigner, System.Design")]
    public class RapidSpellAYTDialogCoupler : DesignableComponent
    {
        public RapidSpellAYTDialogCoupler()
            : base("RapidSpellAYT\r\nDialogCoupler", 86, 28)
        {
        }

        /// <summary>
        /// A finalizer runs on the finalizer thread, so the unsubscribing is posted to the
        /// element's Dispatcher.
        /// </summary>
        ~RapidSpellAYTDialogCoupler()
        {
            this.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(
                delegate
                {

                    Dispose(true);
                }
                    )
                    );
        }
        /// <summary>
        /// Detaches the handlers that configure attached, on whichever of the two controls is still
        /// set.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (RapidSpellDialog != null)
            {
                RapidSpellDialog.SpellCheckStartedTextBox -= new RapidSpellDialog.TextBoxSpellCheckEventHandler(RSDStarted);
                RapidSpellDialog.SpellCheckFinishedTextBox -= new RapidSpellDialog.TextBoxSpellCheckEventHandler(RSDFinished);
                RapidSpellDialog.WordIgnored -= new WordIgnoredEventHandler(RSDWordIgnored);
                RapidSpellDialog.WordChanged -= new WordChangedEventHandler(RSDWordChanged);
                RapidSpellDialog.WordAdded -= new WordAddedEventHandler(RSDWordAdded);
                RapidSpellDialog.Ready -= new System.EventHandler(RSDReady);
                RapidSpellDialog.Undone -= new UndoEventHandler(RSDUndone);
            }
            if (RapidSpellAsYouType != null)
            {
                RapidSpellAsYouType.WordIgnored -= new WordIgnoredEventHandler(RSAWordIgnored);
                RapidSpellAsYouType.WordAdded -= new WordAddedEventHandler(RSAWordAdded);
            }
        }

        /// <summary>
        /// Setting either control calls configure, which does nothing until both are set.
        /// </summary>
        public static readonly DependencyProperty RapidSpellAsYouTypeProperty =
     DependencyProperty.Register("RapidSpellAsYouType", typeof(RapidSpellAsYouType),
       typeof(RapidSpellAYTDialogCoupler), new PropertyMetadata(null,
       new PropertyChangedCallback(RapidSpellAsYouType_Changed)));
        private static void RapidSpellAsYouType_Changed(DependencyObject sender,
       DependencyPropertyChangedEventArgs e)
        {
            (sender as RapidSpellAYTDialogCoupler).configure();
        }
        /// <summary>
        /// The RapidSpellAsYouType Control to work with.
        /// </summary>
        [Category("Common"), Description("The RapidSpellAsYouType Control to work with.")]
        public RapidSpellAsYouType RapidSpellAsYouType
        {
            get
            {
                return (RapidSpellAsYouType)GetValue(RapidSpellAsYouTypeProperty);
            }
            set
            {
                SetValue(RapidSpellAsYouTypeProperty, value);
            }
        }

        public static readonly DependencyProperty RapidSpellDialogProperty =
DependencyProperty.Register("RapidSpellDialog", typeof(RapidSpellDialog),
  typeof(RapidSpellAYTDialogCoupler), new PropertyMetadata(null,
  new PropertyChangedCallback(RapidSpellDialog_Changed)));
        private static void RapidSpellDialog_Changed(DependencyObject sender,
       DependencyPropertyChangedEventArgs e)
        {
            (sender as RapidSpellAYTDialogCoupler).configure();
        }
        /// <summary>
        /// The RapidSpellDialog Control to work with.
        /// </summary>
        [Category("Common"), Description("The RapidSpellDialog Control to work with.")]
        public RapidSpellDialog RapidSpellDialog
        {
            get
            {
                return (RapidSpellDialog)GetValue(RapidSpellDialogProperty);
            }
            set
            {
                SetValue(RapidSpellDialogProperty, value);
            }
        }

        /// <summary>
        /// Runs on every change to either property. Once both controls are present, it hooks both
        /// of them and makes the dialog use the same Options object as the as-you-type control. It
        /// also shows the check-as-you-type option in the dialog.
        /// </summary>
        private void configure()
        {
            if (RapidSpellDialog != null &&
                RapidSpellAsYouType != null)
            {
                RapidSpellDialog.SpellCheckStartedTextBox += new RapidSpellDialog.TextBoxSpellCheckEventHandler(RSDStarted);
                RapidSpellDialog.SpellCheckFinishedTextBox += new RapidSpellDialog.TextBoxSpellCheckEventHandler(RSDFinished);
                RapidSpellDialog.WordIgnored += new WordIgnoredEventHandler(RSDWordIgnored);
                RapidSpellDialog.WordChanged += new WordChangedEventHandler(RSDWordChanged);
                RapidSpellDialog.WordAdded += new WordAddedEventHandler(RSDWordAdded);
                RapidSpellDialog.Ready += new System.EventHandler(RSDReady);
                RapidSpellDialog.Undone += new UndoEventHandler(RSDUndone);

                RapidSpellAsYouType.WordIgnored += new WordIgnoredEventHandler(RSAWordIgnored);
                RapidSpellAsYouType.WordAdded += new WordAddedEventHandler(RSAWordAdded);

                RapidSpellDialog.Options = RapidSpellAsYouType.Options;
                RapidSpellDialog.ShowOptionForCheckAsYouType = true;
            }
        }

        /// <summary>
        /// Returns the as-you-type text box behind the event's text box. That is the box itself if
        /// it already is one, otherwise the inner control of a WpfBaseAdapter or
        /// SpellCheckableTextComponentWrapper. It returns null when nothing matches or the inner
        /// control is not an IAYTTextBox.
        /// </summary>
        private IAYTTextBox FindIAYT(object textBox)
        {
            if (textBox is IAYTTextBox)
                return textBox as IAYTTextBox;
            else if (textBox is WpfBaseAdapter)
                return (textBox as WpfBaseAdapter).WrappedTextBox as IAYTTextBox;
			else if (textBox is SpellCheckableTextComponentWrapper)
                return (textBox as SpellCheckableTextComponentWrapper).InnerSpellCheckableTextComponent as IAYTTextBox;
            else
                return null;
        }

        /// <summary>
        /// Reverses in the as-you-type control what the undone dialog action did, chosen by
        /// operation type. It then repaints now and again after the default delay.
        /// </summary>
        private void RSDUndone(object sender, UndoEventArgs e)
        {
            //undo ignore word, etc
            switch (e.UndoneOperation.OperationType)
            {
                case UndoableOperation.Operation.Ignore:
                    IAYTTextBox iayt = FindIAYT((e.UndoneOperation.SourceEvent as WordIgnoredEventArgs).TextBox);
                    if (iayt == null && (e.UndoneOperation.SourceEvent as WordIgnoredEventArgs).TextBox is WpfBaseAdapter)
                    {
                        RapidSpellAsYouType.UnignoreWord(e.UndoneOperation.SourceEvent.BadWord, ((e.UndoneOperation.SourceEvent as WordIgnoredEventArgs).TextBox as WpfBaseAdapter) as IAYTTextBox);
                    }
                    else
                        RapidSpellAsYouType.UnignoreWord(e.UndoneOperation.SourceEvent.BadWord, iayt);
                    break;
                // Undoing an ignore-all takes the word off the ignore list and forces a full
                // recheck, so its underline can return.
                case UndoableOperation.Operation.IgnoreAll:
                    RapidSpellAsYouType.RapidSpellChecker.IgnoreList.Remove(e.UndoneOperation.SourceEvent.BadWord.Word);
                    RapidSpellAsYouType.ForceCheckAll();
                    break;
                case UndoableOperation.Operation.Change:
                case UndoableOperation.Operation.ChangeAll:
                    RepaintUnderlines();
                    break;
                case UndoableOperation.Operation.Add:
                    RapidSpellAsYouType.RapidSpellChecker.IgnoreList.Remove(e.UndoneOperation.SourceEvent.BadWord.Word);
                    RapidSpellAsYouType.ForceCheckAll();
                    break;
            }
            RepaintUnderlines();
            delayPaint();
        }

        private void RSDReady(object sender, System.EventArgs e)
        {
            RepaintUnderlines();
        }

        /// <summary>
        /// Adding a word in the dialog adds it to the as-you-type checker and rechecks everything,
        /// so underlines on that word are recomputed.
        /// </summary>
        protected virtual void RSDWordAdded(object sender, WordAddedEventArgs e)
        {
            RapidSpellAsYouType.RapidSpellChecker.AddWord(e.BadWord.Word);
            RapidSpellAsYouType.ForceCheckAll();
        }

        /// <summary>
        /// Mirrors a dialog ignore. Ignore-all goes to the as-you-type checker's list with a full
        /// recheck, while ignore-once applies only to the matching text box.
        /// </summary>
        protected virtual void RSDWordIgnored(object sender, WordIgnoredEventArgs e)
        {
            if (e.All)
            {
                RapidSpellAsYouType.RapidSpellChecker.IgnoreAll(e.BadWord.Word);
                RapidSpellAsYouType.ForceCheckAll();
            }
            else
                RapidSpellAsYouType.IgnoreOnce(e.BadWord, FindIAYT(e.TextBox));
            RepaintUnderlines();

            delayPaint();
        }

        /// <summary>
        /// A dialog change only needs the underlines redrawn here: once now and once after the
        /// default 300 ms.
        /// </summary>
        protected virtual void RSDWordChanged(object sender, WordChangedEventArgs e)
        {
            RepaintUnderlines();
            delayPaint();
        }
        private bool rsayt_AutoCorrect;

        /// <summary>
        /// Saves the auto-correct setting and turns it off while the dialog works, and RSDFinished
        /// restores it. Started must come before Finished; otherwise the saved field is still false
        /// and Finished would switch auto-correct off.
        /// </summary>
        protected virtual void RSDStarted(object sender, Zallavio.RapidSpell.Wpf.Event.TextBoxSpellCheckEventArgs e)
        {
            rsayt_AutoCorrect = RapidSpellAsYouType.AutoCorrectEnabled;
            RapidSpellAsYouType.AutoCorrectEnabled = false;
            delayPaint(500);
        }

        /// <summary>
        /// The full recheck afterwards refreshes the underlines for everything the dialog touched.
        /// </summary>
        protected virtual void RSDFinished(object sender, Zallavio.RapidSpell.Wpf.Event.TextBoxSpellCheckEventArgs e)
        {
            RapidSpellAsYouType.AutoCorrectEnabled = rsayt_AutoCorrect;
            RapidSpellAsYouType.ForceCheckAll();
        }

        /// <summary>
        /// Words added in the as-you-type control are also added to the dialog's checker engine.
        /// </summary>
        protected virtual void RSAWordAdded(object sender, WordAddedEventArgs e)
        {
            RapidSpellDialog.CheckerEngine.AddWord(e.BadWord.Word);
        }

        protected virtual void RSAWordIgnored(object sender, WordIgnoredEventArgs e)
        {
            if (e.All)
                RapidSpellDialog.CheckerEngine.IgnoreAll(e.BadWord.Word);
            else
            {
                RapidSpellDialog.ProcessIgnoreOnce(e);

            }

            RepaintUnderlines();
        }

        /// <summary>
        /// Milliseconds the repaint thread sleeps. Every delayPaint call writes to this one field,
        /// so each call overwrites it.
        /// </summary>
        int delayTime = 300;

        private delegate void dpDelegate();
        /// <summary>
        /// Runs on a background thread, waits delayTime milliseconds and posts the repaint back to
        /// the UI thread, because only that thread can touch the controls.
        /// </summary>
        private void delayPaintThread()
        {
            System.Threading.Thread.Sleep(delayTime);
            this.Dispatcher.BeginInvoke(
                new System.Threading.ThreadStart(
                    delegate
                    {
                        RepaintUnderlines();
                    }
                    )
                    );
        }
        /// <summary>
        /// Every repaint goes through the as-you-type control, so the handlers need
        /// RapidSpellAsYouType to be set.
        /// </summary>
        private void RepaintUnderlines()
        {
            RapidSpellAsYouType.RepaintUnderlines();
        }
        /// <summary>
        /// The default delay is 300 ms; RSDStarted uses 500 ms instead.
        /// </summary>
        private void delayPaint()
        {
            delayPaint(300);
        }
        /// <summary>
        /// The time is stored in delayTime, which the thread started here waits before it posts the
        /// repaint.
        /// </summary>
        private void delayPaint(int time)
        {
            delayTime = time;
            System.Threading.Thread t = null;
            if (t == null || !t.IsAlive)
            {
                t = new System.Threading.Thread(delayPaintThread);
                // A background thread, so a pending delayed repaint does not keep the process
                // alive at exit.
                t.IsBackground = true;
                t.Start();
            }
        }

    }
}
