/*
 * Emits particles whose kind and count grow with the impact tier passed in, up to 12 sparks at
 * tier 2. A value outside 0 to 2 emits nothing.
 */
using UnityEngine;


/// <summary>
/// 处理碰撞时车身的粒子效果等。
/// </summary>
public class CarCollisionParticleHandler : MonoBehaviour
{

    public ParticleEmitter burst_Medium; //爆开特效
    public ParticleEmitter burst_Hard; //硬度爆开特效

    public ParticleEmitter debris_Soft; //碎片
    public ParticleEmitter debris_Medium;
    public ParticleEmitter debris_Hard;

    public ParticleEmitter sparks; //火花

	public void FireImpactEffect(int size)
	{
		switch (size)
		{
            case 0:
                debris_Soft.Emit(2);
				break;
            case 1:
                burst_Medium.Emit(1);
                debris_Medium.Emit(3);
				break;
            case 2:
                burst_Hard.Emit(1);
                debris_Hard.Emit(4);
                sparks.Emit(12);
                break;
		}
	}

}
