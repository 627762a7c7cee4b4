// Stand-in for Photon.Pun: the mark of a remote-callable method and the targets of a remote call.
using System;

namespace Photon.Pun
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public enum RpcTarget
    {
    }
}
