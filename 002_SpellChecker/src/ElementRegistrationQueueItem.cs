using System.Windows;
using Zallavio.RapidSpell.Wpf;

namespace SpellChecker
{
    /// <summary>
    /// Element registration queue item description
    /// </summary>
    public class ElementRegistrationQueueItem
    {
        /// <summary>
        /// Gets or sets the element.
        /// </summary>
        /// <value>The element.</value>
        // ReSharper disable once InconsistentNaming
        public UIElement Element { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        public ElementRegistrationAction Action { get; set; }

        /// <summary>
        /// Gets or sets the service types.
        /// </summary>
        /// <value>The service types.</value>
        public FormLevelServiceType ServiceTypes { get; set; }
    }
}
