/*
 * Base for interrupts, each returning the AI logic state it leads to.
 */
using UnityEngine;

namespace AI
{
    public abstract class InterruptBase
    {
        public abstract AiLogicState GetState();
    }
}
