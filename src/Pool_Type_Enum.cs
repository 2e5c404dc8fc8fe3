/*
 * Pool object kinds; E_FontObj is set to 1, so E_ZBoss1 is 3, E_Zombie1 is 14 and E_ZBoss13 ends
 * at 40. Inserting an entry shifts every value after it.
 */
using UnityEngine;

public enum Pool_Type_Enum{

    E_FontObj = 1, 

    E_Coin3DObj,

    E_ZBoss1,

	E_ZBoss2,

    E_ZBoss3,

    E_ZBoss4,

    E_ZBoss5,

    E_ZBoss6,

    E_ZBoss7,

    E_ZBoss8,

    E_ZBoss9,

    E_ZBoss10,

    E_ZBoss11,



    E_Zombie1,

    E_Zombie2,

    E_Zombie3,

    E_Zombie4,

    E_Zombie5,

    E_Zombie6,

    E_Zombie7,

    E_Zombie8,

    E_Zombie9,

    E_Zombie10,

    E_Zombie11,



    E_BallAce,

    E_BallSuperMan,

    E_BallLuffy,

    E_BallSakuragi,

    E_BallOnePunchMan,

    E_BallGaren,

    E_BallTurkey,

    E_BallOutman,

    E_BallRyoma,

    E_BallNaruto,

	E_Bag,

    E_Chest,

    E_Zombie12,

    E_ZBoss12,

    E_Zombie13,

    E_ZBoss13,


}
