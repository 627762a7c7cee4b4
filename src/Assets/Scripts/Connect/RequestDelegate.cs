/*
 * Callback type taking a byte array, named for a completed HTTP request.
 */
using UnityEngine;

namespace Draravo.Net
{
    public delegate void HttpComplectedCallback(byte[] data);
}
