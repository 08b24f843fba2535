/*
 * Holds the string keys of game flags as shared fields, some spelled out and some in the coded "F"
 * form.
 */
namespace Pyjamarama
{
    public static class FlagsNames
    {
        public static string FuelCan = "FuelCan";
        public static string Bucket = "Bucket";
        public static string LiftCount = "F177";
        public static string HelpSwitch = "F178";
        public static string LaserGun = "F179";
        public static string LiftFloor = "F181";
        public static string MagLockDir = "MagLockDir";
        public static string ArcadeMode = "ArcadeMode";
    }
}
