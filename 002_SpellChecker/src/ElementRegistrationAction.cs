/*
 * Tells a registration event whether to add or remove an element.
 */
namespace SpellChecker {
	public enum ElementRegistrationAction {
		Register,
		Unregister
	}
}
