// Stand-in for the Lightservice Utility library: the names under which the program knows a feature.
namespace Utility
{
    public class FeatureNames
    {
        public string FeatureId { get; protected set; }
        public string ScriptId { get; protected set; }
        public string ShortName { get; protected set; }
    }

    public sealed class Lcu2071FeatureNames : FeatureNames
    {
        public Lcu2071FeatureNames()
        {
            FeatureId = @"Lcu2071";
            ScriptId = @"Lcu2071Script";
            ShortName = @"LCU 2071";
        }

        public string RedSceneSettings { get { return @"RedSceneSettings"; } }
        public string PurpleSceneSettings { get { return @"PurpleSceneSettings"; } }
        public string GreenSceneSettings { get { return @"GreenSceneSettings"; } }
        public string YellowSceneSettings { get { return @"YellowSceneSettings"; } }
        public string SceneValues { get { return @"SceneValues"; } }
    }

    public static class FeatureSet
    {
        public static readonly Lcu2071FeatureNames Lcu2071 = new Lcu2071FeatureNames();
    }
}
