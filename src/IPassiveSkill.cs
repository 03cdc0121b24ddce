/// <summary>
/// A passive skill kept by PassiveSkillManager.
/// </summary>
public interface IPassiveSkill
{
	void ActivatePassive();
	void AddVaule(float[] vaules);
}
