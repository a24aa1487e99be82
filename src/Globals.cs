public static class Globals
{
	public static string World0 = "world0";
	public static string World1 = "world1";
	public static string World2 = "world2";

	public static int level;
	public static int xp;
	public static int xpRequiredForNextLevel;
	// Indexed by level, which starts at 1; index 0 is unused.
	public static int[] requiredXP = { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
}
