/*
 * A TextBox that takes part in window-level spell checking. When spell checking is enabled and
 * available, it raises a bubbling registration event, and the window's FormServiceController adds
 * it to as-you-type checking. The context menu is rebuilt on every opening from the host's current
 * suggestions. F7 or the menu item runs a dialog check over every matching box in the window.
 * Property changes after loading are deferred through the dispatcher, and OnApplyTemplate applies
 * the initial state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using Zallavio.RapidSpell.Wpf;
using System.Threading;
using System.Windows.Threading;

namespace SpellChecker
{
	public class AdvancedTextBox : TextBox, IFormServiceConsumer {
		private ScrollViewer scrollViewer;
		/// <summary>
		/// Shared by all instances; the class binding set up in the static constructor decides
		/// whether it can run and what it does.
		/// </summary>
		private static readonly RoutedCommand spellCheckDocumentCommand = new RoutedCommand("SpellCheckDocument", typeof(AdvancedTextBox));


		public static readonly DependencyProperty CustomContextMenuItemsProperty =
			DependencyProperty.Register("CustomContextMenuItems", typeof(MenuItemCollection), typeof(AdvancedTextBox), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Defaults to true and acts as a gate: registration happens only when this and
		/// SpellCheckingEnabled are both true.
		/// </summary>
		public static readonly DependencyProperty SpellCheckingAvailableProperty =
			DependencyProperty.Register("SpellCheckingAvailable", typeof(bool), typeof(AdvancedTextBox), new FrameworkPropertyMetadata(true, OnSpellCheckingAvailablePropertyChanged));

		public static readonly DependencyProperty SpellCheckingEnabledProperty =
			DependencyProperty.Register("SpellCheckingEnabled", typeof(bool), typeof(AdvancedTextBox), new FrameworkPropertyMetadata(false, OnSpellCheckingEnabledPropertyChanged));

		
		/// <summary>
		/// Controls both whether the command can execute and whether the "Spellcheck..." menu item
		/// is added.
		/// </summary>
		public static readonly DependencyProperty SpellCheckingDialogEnabledProperty =
			DependencyProperty.Register("SpellCheckingDialogEnabled", typeof(bool), typeof(AdvancedTextBox), new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty IsCurrentSpellCheckTargetProperty =
			DependencyProperty.Register("IsCurrentSpellCheckTarget", typeof(bool), typeof(AdvancedTextBox), new FrameworkPropertyMetadata(false));


		/// <summary>
		/// Runs once per type, so every AdvancedTextBox gets the same command handlers without a
		/// per-instance binding.
		/// </summary>
		static AdvancedTextBox() {
			CommandManager.RegisterClassCommandBinding(typeof(AdvancedTextBox), new CommandBinding(spellCheckDocumentCommand, SpellCheckDocumentCommandExecuted, SpellCheckDocumentCommandCanExecute));
		}

		public AdvancedTextBox() {
			this.InputBindings.Add(new KeyBinding(spellCheckDocumentCommand, new KeyGesture(Key.F7)));
			// Assigned per instance, because a mutable default in property metadata would be
			// shared by every instance.
			this.CustomContextMenuItems = new MenuItemCollection();
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();

			// The template may lack this part, so a missing ScrollViewer is tolerated.
			scrollViewer = GetTemplateChild("PART_ContentHost") as ScrollViewer;
			if (scrollViewer != null) {
				scrollViewer.ScrollChanged += OnScrollViewScrollChanged;
			}
			
			// The change callbacks ignore boxes that are not loaded yet, so the initial enabled
			// state is applied here. If spell checking is unavailable, no registration event is
			// raised.
			if (this.SpellCheckingAvailable) {
				this.EnableDisableSpellChecking(this.SpellCheckingEnabled);
			}

			// An empty context menu that is filled each time it opens.
			ContextMenu = new ContextMenu();
		}

		public MenuItemCollection CustomContextMenuItems {
			get { return (MenuItemCollection)GetValue(CustomContextMenuItemsProperty); }
			set { SetValue(CustomContextMenuItemsProperty, value); }
		}

		/// <summary>
		/// Always begins with a separator; when spell checking is disabled, the list holds only
		/// that separator. Otherwise, suggestions come from the host window's as-you-type checker.
		/// </summary>
		private List<object> CreateContextMenu() {
			var contextMenu = new List<object> { new Separator() };

			if (SpellCheckingEnabled) {
				var host = FormServiceController.GetSpellCheckServiceContainer(this);

				if (host != null) {
					object[] suggestions = null;

					// A failed lookup is traced and leaves suggestions null, so neither the
					// suggestion block nor its trailing separator is added.
					try {
					suggestions = host.RapidSpellAsYouType.GetSuggestions();
					} catch (Exception) {
						Trace.WriteLine("ZALLAVIO: Unable to retrieve spelling suggestions.");
					}

					if (suggestions != null) {
						if(suggestions.Count() == 0) {
							contextMenu.Add(new MenuItem { Header = "NoSpellingSuggestions", IsEnabled = false });
						} else {
							
							suggestions.ToList().ForEach(s => {
								var item = s as HeaderedItemsControl;

								if (item != null && item.Header is string) {
									// Only word suggestions are bold; entries whose header matches
									// the add or ignore-all menu text keep their normal weight.
									if (((string)item.Header) != host.RapidSpellAsYouType.AddMenuText && ((string) item.Header) != host.RapidSpellAsYouType.IgnoreAllMenuText ) {
										item.FontWeight = FontWeights.Bold;
									}
								}

								contextMenu.Add(s);
							});
		
						}

						contextMenu.Add(new Separator());
					}
				}

				if (SpellCheckingDialogEnabled) {
					contextMenu.Add(new MenuItem { Command = spellCheckDocumentCommand, CommandTarget = this, Header = "Spellcheck..." });
				}
			}

			return contextMenu;
		}

		protected override void OnContextMenuOpening(ContextMenuEventArgs e) {
			base.OnContextMenuOpening(e);

			if (ContextMenu == null) {
				return;
			}

			// The same ContextMenu instance is reused on every opening, so old items must be
			// removed before the fresh list is added.
			ContextMenu.Items.Clear();

			this.CreateContextMenu().ForEach(i => this.ContextMenu.Items.Add(i));
		}

		protected void OnScrollViewScrollChanged(object sender, ScrollChangedEventArgs e) {
			InvalidateVisual();
		}

		protected override void OnTextChanged(TextChangedEventArgs e) {
			base.OnTextChanged(e);

			InvalidateVisual();
		}

		/// <summary>
		/// Takes an object so it can serve as a SendOrPostCallback for BeginInvoke. Example: state
		/// true with SpellCheckingAvailable false unregisters the box.
		/// </summary>
		private void EnableDisableSpellChecking(object state) {
			if ((bool)state && SpellCheckingAvailable) {
				FormServiceController.RegisterElement(this, FormLevelServiceType.SpellCheck);
			} else {
				FormServiceController.UnregisterElement(this, FormLevelServiceType.SpellCheck);
				InvalidateVisual();
			}
		}

		private static void OnSpellCheckingEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var textbox = d as AdvancedTextBox;
			var enable = (bool)e.NewValue;

			// Changes made before loading are skipped here and picked up by OnApplyTemplate.
			// BeginInvoke runs the switch later on the UI thread.
			if (textbox != null && textbox.IsLoaded) {
				textbox.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new SendOrPostCallback(textbox.EnableDisableSpellChecking), enable);
			}
		}

		private static void OnSpellCheckingAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var textbox = d as AdvancedTextBox;

			if (textbox != null && textbox.IsLoaded) {
				// Passes the current SpellCheckingEnabled, so turning availability off unregisters
				// the box, and turning it back on re-registers it only if it is enabled.
				textbox.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new SendOrPostCallback(textbox.EnableDisableSpellChecking), textbox.SpellCheckingEnabled);
			}
		}

		/// <summary>
		/// Is spell checking available for use in this context?
		/// </summary>
		public bool SpellCheckingAvailable {
			get { return (bool)GetValue(SpellCheckingAvailableProperty); }
			set { SetValue(SpellCheckingAvailableProperty, value); }
		}

		/// <summary>
		/// Is the fully featured spell checking dialog available and available for this control?
		/// </summary>
		public bool SpellCheckingDialogEnabled {
			get { return (bool)GetValue(SpellCheckingDialogEnabledProperty); }
			set { SetValue(SpellCheckingDialogEnabledProperty, value); }
		}

		/// <summary>
		/// Is spell checking currently enabled for this control?
		/// </summary>
		public bool SpellCheckingEnabled {
			get { return (bool)GetValue(SpellCheckingEnabledProperty); }
			set { SetValue(SpellCheckingEnabledProperty, value); }
		}

		public bool IsCurrentSpellCheckTarget {
			get { return (bool)GetValue(IsCurrentSpellCheckTargetProperty); }
			set { SetValue(IsCurrentSpellCheckTargetProperty, value); }
		}

		static void SpellCheckDocumentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
			var control = sender as AdvancedTextBox;

			if (control == null) {
				return;
			}

			// CanExecute stays false when the sender is not an AdvancedTextBox.
			e.CanExecute = control.SpellCheckingDialogEnabled;
		}

		static void SpellCheckDocumentCommandExecuted(Object sender, ExecutedRoutedEventArgs e) {
			var control = sender as AdvancedTextBox;

			if (control == null) {
				return;
			}

			e.Handled = true;

			// Adds every box in the window whose ServiceTypes include SpellCheck, not just this
			// one, then starts the dialog check.
			FormServiceController.PerformSpellCheck(control);
		}


		#region IFormServiceConsumer Members

		/// <summary>
		/// FlaggedWords holds both flags, so a search for either SpellCheck or FindReplace matches
		/// this box.
		/// </summary>
		public FormLevelServiceType ServiceTypes {
			get {
				return FormLevelServiceType.FlaggedWords;
			}
		}

		#endregion
	}

	/// <summary>
	/// Holds plain objects, so it can store any kind of menu content.
	/// </summary>
	public class MenuItemCollection : System.Collections.ObjectModel.Collection<object> {
	}
}
