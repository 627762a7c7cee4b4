/*
 * Contract for AI behaviours: Init takes the AIComponent and AIActionData, CheckCondition returns
 * a bool, and the other members return nothing.
 */
using UnityEngine;
using AI;

namespace AI
{
    public  interface AIInterface
    {
        void Init(AIComponent component, AIActionData dt);
        void StartAI();
        void Pause();
        void Reset();
        bool CheckCondition();
        void Action();
        void Destroy();
    };
}
