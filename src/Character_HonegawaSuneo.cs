/*
 * Game character type that adds one inspector-set Buff field, willUpBuff.
 */
using UnityEngine;

public class Character_HonegawaSuneo : GameCharacter
{
    [Header("[小夫专属]")]
    public Buff willUpBuff;
}
