/// <summary>
/// Co-op connection handler that uses mGameConnectionHandler behaviour unchanged.
/// </summary>
public class mCoopGameConnectionHandler : mGameConnectionHandler {

}
