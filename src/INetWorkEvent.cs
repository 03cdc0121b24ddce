/*
 * Receives a Config.Code event, with parameters defaulting to null when omitted.
 */
using static Config;

public interface INetWorkEvent
{
    void OnEvent(Config.Code code, object netparams = null);
}
