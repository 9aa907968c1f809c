/*
 * Holds three level numbers in static fields, so the values are shared by every instance and
 * survive scene loads. level starts at 1; the other two start at -1.
 */
using UnityEngine;

public class GlobalClassData : MonoBehaviour {

    private static int level = 1;
    private static int currentLevel = -1;
    private static int destinationLevel = -1;

	public static void SetLevel(int l) {
        GlobalClassData.level = l;
    }

    public static int GetLevel() {
        return GlobalClassData.level;
    }

    public static void SetCurrentLevel(int l) {
        GlobalClassData.currentLevel = l;
    }

    public static int GetCurrentLevel() {
        return GlobalClassData.currentLevel;
    }

    public static void SetDestinationLevel(int l) {
        GlobalClassData.destinationLevel = l;
    }

    public static int GetDestinationLevel() {
        return GlobalClassData.destinationLevel;
    }

}
