/*
 * Two delegates: OnReceive takes a count and a ref byte array, and RequestEncrypt maps a string to
 * a string.
 */
using UnityEngine; 

namespace Draravo.Net
{
    public delegate void OnReceive(int read, ref byte[] data);

    public delegate string RequestEncrypt(string data);
}
