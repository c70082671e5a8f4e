// Stand-in for BranchXamarinSDK (not served here): the session interfaces that App implements and
// the types they name. Nothing calls them on this phone, as no deep link ever opens the app.
using System.Collections.Generic;

namespace BranchXamarinSDK
{
    public interface IBranchSessionInterface
    {
        void InitSessionComplete(Dictionary<string, object> data);
        void CloseSessionComplete();
        void SessionRequestError(BranchError error);
    }

    public interface IBranchBUOSessionInterface
    {
        void InitSessionComplete(BranchUniversalObject buo, BranchLinkProperties blp);
        void SessionRequestError(BranchError error);
    }

    public class BranchError
    {
    }

    public class BranchUniversalObject
    {
    }

    public class BranchLinkProperties
    {
    }
}
