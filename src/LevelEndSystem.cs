/*
 * Credits the coins collected in a run to the player, locally at once and on the server, then
 * reinitializes the run; CanApply skips runs with no coins.
 */
using RSG;

public class LevelEndSystem
{
    public static bool CanApply(Play play)
    {
        return play.coins.value != 0;
    }

    public static Promise Apply(Player player, Play play)
    {
        Promise promise = new Promise();

        player.coins.IncreaseValue(play.coins.value);

        CurrencyService.IncreaseCurrency(CurrencyCode.CO, play.coins.value).Then((currency) =>
        {
            promise.Resolve();
        }).Catch(promise.Reject);

        // Runs before the server increase completes; play.coins.value has already been read for
        // both increases.
        play.Init();

        return promise;
    }
}
