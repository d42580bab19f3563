/*
 * Menu button kinds, including test entries for saving and loading.
 */
using UnityEngine;

public enum MenuButtonType {
    Upgrade,
    Achievement,
    Option,
    Gem,
	testSave,
	testLoad
}
