/// <summary>
/// Texts of the weapons showcase, one description per gun in the weapon shop's order.
/// </summary>
public class Strings
{
	public static string animNote = "Tap to fire. Press Back to return to the menu.";

	public static string[] weaponDesc =
	{
		"A light pistol: quick to aim, one shot at a time.",
		"Two pistols at once for twice the fire.",
		"A rifle that hits hard at long range.",
		"A minigun that tears through a pack of dogs.",
	};
}
