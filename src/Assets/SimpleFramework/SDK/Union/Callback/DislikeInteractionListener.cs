/*
 * Dislike callbacks: OnSelected gets an int and a string, and OnCancel takes no arguments.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public interface IDislikeInteractionListener
    {
        void OnSelected(int var1, string var2);

        void OnCancel();
    }
}
