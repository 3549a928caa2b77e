using System.Collections.Generic;

// State shared by the scenes.
public static class Global {
	
	public static List<ButtonLevel> gAllLevels;
	public static int currentLife;
	// The lives a first start gets.
	public static int maxLife = 3;
	public static float currentLifeTimer;
	// Seconds to get one life back.
	public static int timeToRecoverLife = 300;
	public static bool initialized;
}
