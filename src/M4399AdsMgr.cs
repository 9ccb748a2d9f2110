/// <summary>
/// Wrapper of the 4399 ad network, whose SDK is not in this build either: OPPOAdsMgr's
/// always-not-ready members, called by this name.
/// </summary>
public class M4399AdsMgr : OPPOAdsMgr
{
}
