// Stand-in for the Chartboost SDK's CBLocation, CBImpressionError and CBClickError (ads): the named
// places in the game where an ad may show, and the reasons an ad or a click fails.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public static readonly CBLocation GameOver = new CBLocation("Game Over");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    public enum CBClickError
    {
    }
}
