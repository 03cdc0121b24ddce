using System;

/// <summary>
/// An object that ObjectFactory pools; PoolMonoBehaviour implements it.
/// </summary>
public interface IFactoryObject
{
	int TypeHash { get; }
	bool IsUsed();
	void Uninstall(Action onComplete);
	bool Prestrain();
}
