using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zallavio.RapidSpell.Wpf;
using SpellChecker.Properties;

namespace SpellChecker {
	/// <summary>
	/// Acts as the cental controller for all the framework level features. Feature providers should
	/// use this controller to register their UI elements when they become visible, and to
	/// unregister them when they are no longer visible. The Form Service Controller will then
	/// automatically enable or disable appropriate features.
	/// </summary>
	/// <remarks>
	/// Each form must have an instance of the FormServiceController created and attached.
	/// </remarks>
	public class FormServiceController {
		// The registration event is used by individual UI elements that need to provide services
		// at the form level to notify the form controller.
		public static readonly RoutedEvent ElementRegistrationEvent =
			EventManager.RegisterRoutedEvent("ElementRegistration", RoutingStrategy.Bubble, typeof(EventHandler<ElementRegistrationEventArgs>), typeof(FormServiceController));

		private readonly Window host;
		/// <summary>
		/// Removal matches on the wrapped TextBox, so the adapter kept here must be the same
		/// instance given to AddTextComponent.
		/// </summary>
		private readonly List<SytezaWpfPlainTextBoxAdapter> spellCheckingTargets = new List<SytezaWpfPlainTextBoxAdapter>();
		
		// acts as a queue of registration events, for use until the spell checking object is instantiated.
		private readonly Queue<ElementRegistrationQueueItem> registrationQueue = new Queue<ElementRegistrationQueueItem>();
	
		
		
		/// <summary>
		/// The handler sits on the window, so registration events bubbling from any descendant
		/// reach this controller.
		/// </summary>
		public FormServiceController(Window host) {
			this.host = host;
			this.host.Loaded += OnHostLoaded;
			this.host.Unloaded += OnHostUnloaded;

			host.AddHandler(ElementRegistrationEvent, new EventHandler<ElementRegistrationEventArgs>(OnElementRegistrationHandler));
		}

		private void OnHostUnloaded(object sender, RoutedEventArgs e) {
			if (host != null) {
				host.Unloaded -= OnHostUnloaded;
				// A new delegate still removes the one added in the constructor, since delegates
				// compare by target and method.
				host.RemoveHandler(ElementRegistrationEvent, new EventHandler<ElementRegistrationEventArgs>(OnElementRegistrationHandler));

				var formServiceHost = host as IFormServiceHost;

				if (formServiceHost != null) {
					formServiceHost.RapidSpellDialog.SpellCheckFinished -= OnRapidSpellDialogSpellCheckFinished;
				}
			}

			if (spellCheckingTargets != null) {
				spellCheckingTargets.Clear();
			}

			if (registrationQueue != null) {
				registrationQueue.Clear();
			}

			e.Handled = true;
		}

		/// <summary>
		/// Runs once. Both spell components share one user dictionary object, then registrations
		/// raised before load are processed.
		/// </summary>
		private void OnHostLoaded(object sender, RoutedEventArgs e) {
			host.Loaded -= OnHostLoaded;

			var formServiceHost = host as IFormServiceHost;

			if (formServiceHost != null) {
				var userDictionary = ZallavioConfigurator.CreateUserDictionary();
				ZallavioConfigurator.ConfigureRapidSpellAsYouType(formServiceHost.RapidSpellAsYouType, userDictionary);
				ZallavioConfigurator.ConfigureRapidSpellDialog(formServiceHost.RapidSpellDialog, userDictionary);

				formServiceHost.RapidSpellDialog.ShowOptionsButton = true;
				formServiceHost.RapidSpellDialog.OptionsEnabled = true;
				formServiceHost.RapidSpellDialog.Options.UserDictionary = userDictionary;

				var dialogCoupler = new RapidSpellAYTDialogCoupler();
				dialogCoupler.RapidSpellAsYouType = formServiceHost.RapidSpellAsYouType;
				dialogCoupler.RapidSpellDialog = formServiceHost.RapidSpellDialog;
				
				formServiceHost.RapidSpellDialog.SpellCheckFinished += OnRapidSpellDialogSpellCheckFinished;
			}

			// Process the registration queue
			ProcessRegistrationQueue();
		}

		/// <summary>
		/// Searches the window's visual tree at call time rather than using the registered list, so
		/// every consumer with the SpellCheck flag is wrapped in a new adapter on each call. Every
		/// such consumer must be a TextBox, or the cast throws.
		/// </summary>
		private void FindSpellCheckingTargets(Action<SytezaWpfPlainTextBoxAdapter> callback) {
			var targets = FindControlsForServiceType(this.host, FormLevelServiceType.SpellCheck);

			// We use the ToList() because callback is called later, at which point the visual elements may have changed.
			targets.ToList().ForEach(targetElement => callback(new SytezaWpfPlainTextBoxAdapter((TextBox)targetElement, false, false)));
		}

		private void OnRapidSpellDialogSpellCheckFinished(object sender, Zallavio.RapidSpell.Wpf.Event.SpellCheckEventArgs e) {
			// After a spell check has finished the targets are removed from the dialog. They are
			// every box found in the window, registered for as-you-type checking or not, so the
			// dialog's whole list is cleared.
			((IFormServiceHost)host).RapidSpellDialog.ClearTextComponents();
		}

		/// <summary>
		/// Null when there is no Window ancestor or the window is not an IFormServiceHost.
		/// </summary>
		public static IFormServiceHost GetSpellCheckServiceContainer(UIElement element) {
			return TryFindParent<Window>(element) as IFormServiceHost;
		}

		public static void ForceSpellCheckAll(UIElement element) {
			var host = FormServiceController.GetSpellCheckServiceContainer(element);

			if (host != null) {
				host.RapidSpellAsYouType.ForceCheckAll();
			}
		}

		/// <summary>
		/// The event bubbles up from the element itself, so it reaches a controller only if the
		/// element is already inside the window's tree.
		/// </summary>
		public static void RegisterElement(FrameworkElement element, FormLevelServiceType serviceTypes) {
			if( element == null ) {
				throw new ArgumentNullException("element");
			}

			Trace.WriteLine(string.Format("Registering element {0} for form level services.", element.GetType()));
			element.RaiseEvent(new ElementRegistrationEventArgs { Action = ElementRegistrationAction.Register, ServiceTypes = serviceTypes });
		}

		public static void UnregisterElement(FrameworkElement element, FormLevelServiceType serviceTypes) {
			if(element == null ) {
				throw new ArgumentNullException("element");
			}

			Trace.WriteLine(string.Format("Unregistering element {0} from form level services.", element.GetType()));
			element.RaiseEvent(new ElementRegistrationEventArgs { Action = ElementRegistrationAction.Unregister, ServiceTypes = serviceTypes });
		}


		/// <summary>
		/// Applies queued actions in arrival order, so Register then Unregister for the same box
		/// leaves it unregistered. An Unregister for a box not in the list is ignored. Does nothing
		/// unless the window is an IFormServiceHost.
		/// </summary>
		internal void ProcessRegistrationQueue() {
			var formServiceHost = host as IFormServiceHost;

			if (formServiceHost == null) {
				return;
			}

			while (registrationQueue.Count > 0) {
				var queueItem = registrationQueue.Dequeue();

				if (queueItem.Action == ElementRegistrationAction.Register) {
					if (queueItem.ServiceTypes.HasFlag(FormLevelServiceType.SpellCheck)) {
						var adapter = new SytezaWpfPlainTextBoxAdapter((TextBox)queueItem.Element, false, false);

						spellCheckingTargets.Add(adapter);
						formServiceHost.RapidSpellAsYouType.AddTextComponent(adapter);
					}
				}

				// if the text box was unloaded before the element queue was processed it will have been enabled then disabled
				// so we need to remove it
				if (queueItem.Action == ElementRegistrationAction.Unregister) {
					if (queueItem.ServiceTypes.HasFlag(FormLevelServiceType.SpellCheck)) {
						// Only the first adapter wrapping this box is removed.
						var textbox = spellCheckingTargets.FirstOrDefault(t => t.WrappedTextBox.Equals(queueItem.Element));

						if (textbox != null) {
							spellCheckingTargets.Remove(textbox);
							formServiceHost.RapidSpellAsYouType.RemoveTextComponent(textbox);
						}
					}
				}
			}
		}

		///<summary>
		///The service controller receives registration events from all child elements.
		///</summary>
		public void OnElementRegistrationHandler(object sender, ElementRegistrationEventArgs e) {
			// Every event is queued first. It is drained here only once the as-you-type component
			// exists; otherwise OnHostLoaded drains it.
			Trace.WriteLine("Form level handler has received a registration event");

			var element = e.OriginalSource as UIElement;

			if (element == null) {
				return;
			}

			// With the registration queue, the action will be processed at a later date, so the
			// event data is copied into our own queue item.
			registrationQueue.Enqueue(new ElementRegistrationQueueItem {
				Element = element,
				Action = e.Action,
				ServiceTypes = e.ServiceTypes
			});

			var formServiceHost = host as IFormServiceHost;

			if (formServiceHost != null && formServiceHost.RapidSpellAsYouType != null) {
				ProcessRegistrationQueue();
			}
		}

		/// <summary>
		/// The dialog gets its own adapters, separate from those used for as-you-type checking.
		/// </summary>
		public static void PerformSpellCheck(UIElement element) {
			var host = FormServiceController.GetSpellCheckServiceContainer(element);

			if (host != null) {
				host.ServiceController.FindSpellCheckingTargets(target => {
					host.RapidSpellDialog.AddTextComponent(target);
				});

				host.RapidSpellDialog.Check();
			}
		}

		/// <summary>
		/// Adds the targets to the dialog like PerformSpellCheck, but never calls Check.
		/// </summary>
		public static void ForceSpellCheck(UIElement element) {
			var host = FormServiceController.GetSpellCheckServiceContainer(element);

			if (host != null) {
				host.ServiceController.FindSpellCheckingTargets(target => {
					host.RapidSpellDialog.AddTextComponent(target);
				});
			}
		}

		private static IEnumerable<DependencyObject> FindControlsForServiceType(DependencyObject root, FormLevelServiceType serviceType) {
			return TryFindChildren<DependencyObject>(
				root,
                c => c is IFormServiceConsumer && ((IFormServiceConsumer)c).ServiceTypes.HasFlag(serviceType),
                true);
		}

		/// <summary>
		/// Lazy, depth-first search that yields a match before its descendants and keeps searching
		/// below matches. Nothing is walked until enumerated. A null parent yields nothing.
		/// </summary>
		public static IEnumerable<T> TryFindChildren<T>(DependencyObject parent, Predicate<T> selector, bool handlePopup) where T : DependencyObject {
			if(parent != null ) {
				for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++) {
					DependencyObject child = VisualTreeHelper.GetChild(parent, i);

					if (child != null && child is T && selector((T) child)) {
						yield return (T) child;
					}

					foreach (var found in TryFindChildren(child, selector, handlePopup)) {
						yield return found;
					}
				}
			}
		}

		/// <summary>
		/// Walks up the visual tree. At a popup root, matched by type name, it continues from the
		/// root's logical parent, so elements in a popup or context menu still find their window.
		/// Returns null when the tree ends first.
		/// </summary>
		public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject {
			if (child == null) {
				return null;
			}

			DependencyObject parent = VisualTreeHelper.GetParent(child);

			if (parent == null) {
				return null;
			}

			if (parent.ToString().Equals("System.Windows.Controls.Primitives.PopupRoot")) {
				parent = ((FrameworkElement)parent).Parent;
			}
		
			T correctlyTyped = parent as T;

			if (correctlyTyped != null) {
				return correctlyTyped;
			}

			return TryFindParent<T>(parent);
		}
	}
}
