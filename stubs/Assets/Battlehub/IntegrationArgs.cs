// Stand-in for the Battlehub runtime-editor asset: the argument of its integration events (src
// declares the IntegrationHandler delegate; no member of the arguments is used).
using System;

namespace Battlehub.Integration
{
    public class IntegrationArgs : EventArgs
    {
    }
}
