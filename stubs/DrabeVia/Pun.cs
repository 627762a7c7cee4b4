// Stand-in for DrabeVia.Pun: the mark of a remote-callable method and the targets of a remote call.
using System;

namespace DrabeVia.Pun
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public enum RpcTarget
    {
    }
}
