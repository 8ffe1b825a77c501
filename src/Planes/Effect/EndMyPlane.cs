using UnityEngine;

namespace Shooting.Planes.Effect
{
    /// <summary>
    /// The player's plane bursting: sixteen particles named ParticleName fly out and fade.
    /// </summary>
    public class EndMyPlane : BaseObject
    {
        public string ParticleName;

        public override void Init()
        {
            base.Init();
            for (int i = 0; i < 16; i++)
            {
                BaseEffect particle = ObjectManager.Instance.Generate_BaseEffect(GamePosition, ParticleName, 2f + Ran.NextSingle() * 4f, i * Mathf.PI / 8, true);
                particle.TransparentVelocity = -8f;
                particle.MyStart();
            }
            LifeTime = 0;
        }
    }
}
