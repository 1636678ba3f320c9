using UnityEngine;

/// <summary>
/// Holds the skill list and static checks only. It has no instance state, so every check can be
/// called without creating an instance.
/// </summary>
public class PassiveSkillManager
{
	/// <summary>
	/// Only NONE is pinned to 0 and every later member takes the next value, so inserting or
	/// removing a member shifts the numeric value of all members after it. The checks below match
	/// by name, so they keep working after such a shift.
	/// </summary>
	public enum EPassiveSkillType
	{
		// 로직의 변경 없이 이 목록 앞-뒤로 스킬 추가 및 삭제가 가능해야 함.
		eSKILL_TYPE_NONE = 0,

		eSKILL_ATTACK_UP_FIRE,		// 공격 불 속성
		eSKILL_ATTACK_UP_WATER,		// 공격 물 속성
		eSKILL_ATTACK_UP_TREE,		// 공격 나무 속성
		eSKILL_ATTACK_UP_STAR,		// 공격 별 속성
		eSKILL_ATTACK_UP_DARK,		// 공격 어둠 속성

		eSKILL_DEFENSE_UP_FIRE,		// 방어 불 속성
		eSKILL_DEFENSE_UP_WATER,	// 방어 물 속성
		eSKILL_DEFENSE_UP_TREE,		// 방어 나무 속성
		eSKILL_DEFENSE_UP_STAR,		// 방어 별 속성
		eSKILL_DEFENSE_UP_DARK,		// 방어 어둠 속성

		eSKILL_HP_UP_FIRE,			// 체력 불 속성
		eSKILL_HP_UP_WATER,			// 체력 물 속성
		eSKILL_HP_UP_TREE,			// 체력 나무 속성
		eSKILL_HP_UP_STAR,			// 체력 별 속성
		eSKILL_HP_UP_DARK,			// 체력 어둠 속성

		/// <summary>
		/// Charge boosts for each element appear in none of the checks in this class. They return
		/// false from every stat, double, class and general check.
		/// </summary>
		eSKILL_CHARGE_UP_FIRE,		// 차지 증가 - 불 속성
		eSKILL_CHARGE_UP_WATER,		// 차지 증가 - 물 속성
		eSKILL_CHARGE_UP_TREE,		// 차지 증가 - 나무 속성
		eSKILL_CHARGE_UP_STAR,		// 차지 증가 - 별 속성
		eSKILL_CHARGE_UP_DARK,		// 차지 증가 - 어둠 속성

		eSKILL_ATTACK_UP_FIGHTER,		// 공격력 증가 - 파이터
		eSKILL_ATTACK_UP_HEALER,		// 공격력 증가 - 힐러
		eSKILL_ATTACK_UP_TRICKSTER,	// 공격력 증가 - 트릭스터
		eSKILL_ATTACK_UP_MAGICIAN,		// 공격력 증가 - 매지션
		eSKILL_ATTACK_UP_DRAGON,		// 공격력 증가 - 드래곤
		eSKILL_ATTACK_UP_MACHINE,		// 공격력 증가 - 머신
		eSKILL_ATTACK_UP_MONSTER,		// 공격력 증가 - 몬스터
		eSKILL_ATTACK_UP_GOD,			// 공격력 증가 - 갓

		eSKILL_DEFENSE_UP_FIGHTER,		// 방어력 증가 - 파이터
		eSKILL_DEFENSE_UP_HEALER,		// 방어력 증가 - 힐러
		eSKILL_DEFENSE_UP_TRICKSTER,	// 방어력 증가 - 트릭스터
		eSKILL_DEFENSE_UP_MAGICIAN,	// 방어력 증가 - 매지션
		eSKILL_DEFENSE_UP_DRAGON,		// 방어력 증가 - 드래곤
		eSKILL_DEFENSE_UP_MACHINE,		// 방어력 증가 - 머신
		eSKILL_DEFENSE_UP_MONSTER,		// 방어력 증가 - 몬스터
		eSKILL_DEFENSE_UP_GOD,			// 방어력 증가 - 갓

		eSKILL_HP_UP_FIGHTER,			// 체력 증가 - 파이터
		eSKILL_HP_UP_HEALER,			// 체력 증가 - 힐러
		eSKILL_HP_UP_TRICKSTER,		// 체력 증가 - 트릭스터
		eSKILL_HP_UP_MAGICIAN,		// 체력 증가 - 매지션
		eSKILL_HP_UP_DRAGON,			// 체력 증가 - 드래곤
		eSKILL_HP_UP_MACHINE,			// 체력 증가 - 머신
		eSKILL_HP_UP_MONSTER,			// 체력 증가 - 몬스터
		eSKILL_HP_UP_GOD,				// 체력 증가 - 갓

		eSKILL_COUNTER,				// 카운터 - 적의 공격을 받았을 때 공격한 적에게 일정 확률에 따라 일정 공격력의 대미지
		eSKILL_CRITICAL,				// 크리티컬 - 일정 확률에 따라 일정 대미지 증가
		eSKILL_IRON,					// 철벽 - 일정한 대미지 이하는 받지 않음
		eSKILL_BLOOD,					// 피해량 변환기 - 전투중 타격이 발생할때마다, 회복기가 상승
		eSKILL_EXP_BONUS,				// 경험치 보너스 - 스테이지 완료시 얻는 경험치가 증가함
		eSKILL_STAR_BONUS,			// 장식석 보너스 - 스테이지 완료시 얻는 장식석이 증가함
		eSKILL_STUN_TIME_UP,			// 스턴 기간 보너스 - 스턴 기간 증가

		eSKILL_ATK_DEF_UP_FIRE,		// 공격력, 방어력 증가 - 불
		eSKILL_ATK_HP_UP_FIRE,		// 공격력, 체력 증가 - 불
		eSKILL_DEF_HP_UP_FIRE,		// 방어력, 체력 증가 - 불

		eSKILL_ATK_DEF_UP_WATER,	// 공격력, 방어력 증가 - 물
		eSKILL_ATK_HP_UP_WATER,		// 공격력, 체력 증가 - 물
		eSKILL_DEF_HP_UP_WATER,		// 방어력, 체력 증가 - 물

		eSKILL_ATK_DEF_UP_TREE,		// 공격력, 방어력 증가 - 나무
		eSKILL_ATK_HP_UP_TREE,		// 공격력, 체력 증가 - 나무
		eSKILL_DEF_HP_UP_TREE,		// 방어력, 체력 증가 - 나무

		eSKILL_ATK_DEF_UP_STAR,		// 공격력, 방어력 증가 - 별
		eSKILL_ATK_HP_UP_STAR,		// 공격력, 체력 증가 - 별
		eSKILL_DEF_HP_UP_STAR,		// 방어력, 체력 증가 - 별

		eSKILL_ATK_DEF_UP_DARK,		// 공격력, 방어력 증가 - 어둠
		eSKILL_ATK_HP_UP_DARK,		// 공격력, 체력 증가 - 어둠
		eSKILL_DEF_HP_UP_DARK,		// 방어력, 체력 증가 - 어둠

		eSKILL_ATK_DEF_UP_FIGHTER,			// 공격력, 방어력 증가 - 파이터
		eSKILL_ATK_HP_UP_FIGHTER,			// 공격력, 체력 증가 - 파이터
		eSKILL_DEF_HP_UP_FIGHTER,			// 방어력, 체력 증가 - 파이터

		eSKILL_ATK_DEF_UP_HEALER,			// 공격력, 방어력 증가 - 힐러
		eSKILL_ATK_HP_UP_HEALER,			// 공격력, 체력 증가 - 힐러
		eSKILL_DEF_HP_UP_HEALER,			// 방어력, 체력 증가 - 힐러

		eSKILL_ATK_DEF_UP_TRICKSTER,		// 공격력, 방어력 증가 - 트릭스터
		eSKILL_ATK_HP_UP_TRICKSTER,		// 공격력, 체력 증가 - 트릭스터
		eSKILL_DEF_HP_UP_TRICKSTER,		// 방어력, 체력 증가 - 트릭스터

		eSKILL_ATK_DEF_UP_MAGICIAN,		// 공격력, 방어력 증가 - 매지션
		eSKILL_ATK_HP_UP_MAGICIAN,			// 공격력, 체력 증가 - 매지션
		eSKILL_DEF_HP_UP_MAGICIAN,			// 방어력, 체력 증가 - 매지션

		eSKILL_ATK_DEF_UP_DRAGON,			// 공격력, 방어력 증가 - 드래곤
		eSKILL_ATK_HP_UP_DRAGON,			// 공격력, 체력 증가 - 드래곤
		eSKILL_DEF_HP_UP_DRAGON,			// 방어력, 체력 증가 - 드래곤

		eSKILL_ATK_DEF_UP_MACHINE,			// 공격력, 방어력 증가 - 머신
		eSKILL_ATK_HP_UP_MACHINE,			// 공격력, 체력 증가 - 머신
		eSKILL_DEF_HP_UP_MACHINE,			// 방어력, 체력 증가 - 머신

		eSKILL_ATK_DEF_UP_MONSTER,			// 공격력, 방어력 증가 - 몬스터
		eSKILL_ATK_HP_UP_MONSTER,			// 공격력, 체력 증가 - 몬스터
		eSKILL_DEF_HP_UP_MONSTER,			// 방어력, 체력 증가 - 몬스터

		eSKILL_ATK_DEF_UP_GOD,			// 공격력, 방어력 증가 - 갓
		eSKILL_ATK_HP_UP_GOD,			// 공격력, 체력 증가 - 갓
		eSKILL_DEF_HP_UP_GOD,			// 방어력, 체력 증가 - 갓
		
		/// <summary>
		/// Both scope levels count as general skills. Nothing in this class ranks LV2 above LV1.
		/// </summary>
		eSKILL_STUN_SCOPE_LV1,	// 광역스턴 하나 올림
		eSKILL_STUN_SCOPE_LV2,	// 광역스턴 또 하나 올림
		
		/// <summary>
		/// Stays the count of real skills only while it remains the last member. With NONE at 0, it
		/// equals the number of members declared above it.
		/// </summary>
		eSKILL_NUM
	}

	// 스킬 타입별 검사
	public static bool IsAttackUpType(EPassiveSkillType type)
	{
		// Starts false so that NONE, eSKILL_NUM and every skill not listed, including general
		// skills and charge boosts, report no attack boost.
		bool bRet = false;

		// All case labels fall through to one true assignment, so the order of labels has no
		// effect. A new attack-boosting skill counts only once its name is added to this list.
		switch(type)
		{
		// 불
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_FIRE:
		// Each pair that includes attack appears here, while the defence-plus-health pairs are
		// left out. A single pair can therefore be true for two of the three stat checks.
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIRE:
			
		// 물
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_WATER:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_WATER:

		// 나무
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_TREE:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_TREE:

		// 별
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_STAR:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_STAR:

		// 어둠
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_DARK:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DARK:

		// 파이터
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_FIGHTER:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER:

		// 힐러
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_HEALER:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_HEALER:

		// 트릭스터
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_TRICKSTER:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_TRICKSTER:

		// 매지션
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_MAGICIAN:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MAGICIAN:

		// 드래곤
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_DRAGON:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DRAGON:

		// 머신
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_MACHINE:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MACHINE:

		// 몬스터
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_MONSTER:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MONSTER:

		// 갓
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_GOD:
		case EPassiveSkillType.eSKILL_ATK_HP_UP_GOD:
		
		// 기본 타입
		case EPassiveSkillType.eSKILL_ATTACK_UP_FIGHTER:
		case EPassiveSkillType.eSKILL_ATTACK_UP_HEALER:
		case EPassiveSkillType.eSKILL_ATTACK_UP_TRICKSTER:
		case EPassiveSkillType.eSKILL_ATTACK_UP_MAGICIAN:
		case EPassiveSkillType.eSKILL_ATTACK_UP_DRAGON:
		case EPassiveSkillType.eSKILL_ATTACK_UP_MACHINE:
		case EPassiveSkillType.eSKILL_ATTACK_UP_MONSTER:
		case EPassiveSkillType.eSKILL_ATTACK_UP_GOD:
			
		case EPassiveSkillType.eSKILL_ATTACK_UP_FIRE:
		case EPassiveSkillType.eSKILL_ATTACK_UP_WATER:
		case EPassiveSkillType.eSKILL_ATTACK_UP_TREE:
		case EPassiveSkillType.eSKILL_ATTACK_UP_STAR:
		case EPassiveSkillType.eSKILL_ATTACK_UP_DARK:
			bRet	=	true;
			break;

		default:
			break;
		}

		return	bRet;
	}

	public static bool IsDefenseUpType(EPassiveSkillType type)
	{
		// Same false default: charge boosts, general skills and NONE report no defence boost.
		bool bRet = false;

		// Counts both the single defence boosts and every pair that includes defence, whether
		// element or class. Attack-plus-health pairs are left out.
		switch(type)
		{
			// 파이터
		case EPassiveSkillType.eSKILL_DEFENSE_UP_FIGHTER:
			
			// 힐러
		case EPassiveSkillType.eSKILL_DEFENSE_UP_HEALER:
			
			// 트릭스터
		case EPassiveSkillType.eSKILL_DEFENSE_UP_TRICKSTER:
			
			// 매지션
		case EPassiveSkillType.eSKILL_DEFENSE_UP_MAGICIAN:
			
			// 드래곤
		case EPassiveSkillType.eSKILL_DEFENSE_UP_DRAGON:
			
			// 머신
		case EPassiveSkillType.eSKILL_DEFENSE_UP_MACHINE:
			
			// 몬스터
		case EPassiveSkillType.eSKILL_DEFENSE_UP_MONSTER:
			
			// 갓
		case EPassiveSkillType.eSKILL_DEFENSE_UP_GOD:
			
			// 불
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_FIRE:
		// Attack-plus-defence and defence-plus-health for the same element or class sit together.
		// Both return true, just as each appears in one of the other two stat checks.
		case EPassiveSkillType.eSKILL_DEF_HP_UP_FIRE:
			
			// 물
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_WATER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_WATER:
			
			// 나무
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_TREE:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_TREE:
			
			// 별
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_STAR:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_STAR:
			
			// 어둠
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_DARK:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_DARK:
			
			// 파이터
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_FIGHTER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_FIGHTER:
			
			// 힐러
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_HEALER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_HEALER:
			
			// 트릭스터
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_TRICKSTER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_TRICKSTER:
			
			// 매지션
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_MAGICIAN:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_MAGICIAN:
			
			// 드래곤
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_DRAGON:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_DRAGON:
			
			// 머신
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_MACHINE:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_MACHINE:
			
			// 몬스터
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_MONSTER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_MONSTER:
			
			// 갓
		case EPassiveSkillType.eSKILL_ATK_DEF_UP_GOD:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_GOD:
			
		case EPassiveSkillType.eSKILL_DEFENSE_UP_FIRE:
		case EPassiveSkillType.eSKILL_DEFENSE_UP_WATER:
		case EPassiveSkillType.eSKILL_DEFENSE_UP_TREE:
		case EPassiveSkillType.eSKILL_DEFENSE_UP_STAR:
		case EPassiveSkillType.eSKILL_DEFENSE_UP_DARK:
			bRet	=	true;
			break;
			
		default:
			break;
		}

		return	bRet;
	}

	public static bool IsHpUpType(EPassiveSkillType type)
	{
		// Same false default as the other stat checks: anything not listed reports no health
		// boost.
		bool bRet = false;

		// Counts the single health boosts and every pair that includes health. Attack-plus-defence
		// pairs return false here.
		switch(type)
		{
		// 파이터
		case EPassiveSkillType.eSKILL_HP_UP_FIGHTER:

		// 힐러
		case EPassiveSkillType.eSKILL_HP_UP_HEALER:

		// 트릭스터
		case EPassiveSkillType.eSKILL_HP_UP_TRICKSTER:

		// 매지션
		case EPassiveSkillType.eSKILL_HP_UP_MAGICIAN:

		// 드래곤
		case EPassiveSkillType.eSKILL_HP_UP_DRAGON:

		// 머신
		case EPassiveSkillType.eSKILL_HP_UP_MACHINE:

		// 몬스터
		case EPassiveSkillType.eSKILL_HP_UP_MONSTER:

		// 갓
		case EPassiveSkillType.eSKILL_HP_UP_GOD:

		// 불
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIRE:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_FIRE:
			
		// 물
		case EPassiveSkillType.eSKILL_ATK_HP_UP_WATER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_WATER:
			
		// 나무
		case EPassiveSkillType.eSKILL_ATK_HP_UP_TREE:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_TREE:
			
		// 별
		case EPassiveSkillType.eSKILL_ATK_HP_UP_STAR:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_STAR:
			
		// 어둠
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DARK:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_DARK:
			
		// 파이터
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_FIGHTER:
			
		// 힐러
		case EPassiveSkillType.eSKILL_ATK_HP_UP_HEALER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_HEALER:
			
		// 트릭스터
		case EPassiveSkillType.eSKILL_ATK_HP_UP_TRICKSTER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_TRICKSTER:
			
		// 매지션
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MAGICIAN:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_MAGICIAN:
			
		// 드래곤
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DRAGON:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_DRAGON:
			
		// 머신
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MACHINE:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_MACHINE:
			
		// 몬스터
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MONSTER:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_MONSTER:
			
		// 갓
		case EPassiveSkillType.eSKILL_ATK_HP_UP_GOD:
		case EPassiveSkillType.eSKILL_DEF_HP_UP_GOD:

		// Element health boosts are listed last, but because the cases fall through, their
		// position does not change the result.
		case EPassiveSkillType.eSKILL_HP_UP_FIRE:
		case EPassiveSkillType.eSKILL_HP_UP_WATER:
		case EPassiveSkillType.eSKILL_HP_UP_TREE:
		case EPassiveSkillType.eSKILL_HP_UP_STAR:
		case EPassiveSkillType.eSKILL_HP_UP_DARK:
			bRet	=	true;
			break;
			
		default:
			break;
		}

		return	bRet;
	}


	// 복합 스킬인지 검사
	public static bool	IsDoubleUpType(EPassiveSkillType type)
	{
		// Only attack-plus-health pairs count as double boosts here. Attack-plus-defence and
		// defence-plus-health pairs return false, though the attack, defence and health checks do
		// count those pairs.
		switch(type)
		{
		// 공격력, 체력 증가 - 불
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIRE:
			// 공격력, 체력 증가 - 물
		case EPassiveSkillType.eSKILL_ATK_HP_UP_WATER:
			// 공격력, 체력 증가 - 나무
		case EPassiveSkillType.eSKILL_ATK_HP_UP_TREE:
			// 공격력, 체력 증가 - 별
		case EPassiveSkillType.eSKILL_ATK_HP_UP_STAR:
			// 공격력, 체력 증가 - 어둠
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DARK:
			// 공격력, 체력 증가 - 파이터
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER:
			// 공격력, 체력 증가 - 힐러
		case EPassiveSkillType.eSKILL_ATK_HP_UP_HEALER:
			// 공격력, 체력 증가 - 트릭스터
		case EPassiveSkillType.eSKILL_ATK_HP_UP_TRICKSTER:
			// 공격력, 체력 증가 - 매지션
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MAGICIAN:
			// 공격력, 체력 증가 - 드래곤
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DRAGON:
			// 공격력, 체력 증가 - 머신
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MACHINE:
			// 공격력, 체력 증가 - 몬스터
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MONSTER:
			// 공격력, 체력 증가 - 갓
		case EPassiveSkillType.eSKILL_ATK_HP_UP_GOD:
			return	true;
		}
		// Reached by every value not listed above, including out-of-range values cast to the enum.
		return	false;
	}

	// 파이터 스킬인지 검사
	public static bool	IsFighterUpType(EPassiveSkillType type)
	{
		// A fighter match covers the attack boost, the health boost and the attack-plus-health
		// pair for fighters only. The fighter defence boost and the fighter pairs that include
		// defence fall to the default and return false. Every class check below follows this same
		// pattern.
		switch(type)
		{
					// Indentation differs from the case below, but all three labels share the one
					// return true.
					case EPassiveSkillType.eSKILL_ATTACK_UP_FIGHTER:
					case EPassiveSkillType.eSKILL_HP_UP_FIGHTER:
							
		case EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER:				// 공격력, 체력 증가 - 파이터
			return	true;
		}

		return	false;
	}

	// 힐러 스킬인지 검사
	public static bool	IsHealerUpType(EPassiveSkillType type)
	{
		switch(type)
		{
					// Same three-way match as the fighter check, using the healer members.
					case EPassiveSkillType.eSKILL_ATTACK_UP_HEALER:
					case EPassiveSkillType.eSKILL_HP_UP_HEALER:

		case EPassiveSkillType.eSKILL_ATK_HP_UP_HEALER:				// 공격력, 체력 증가 - 힐러
			return	true;
		}
		
		return	false;
	}

	// 트릭스터 스킬인지 검사
	public static bool	IsTricksterUpType(EPassiveSkillType type)
	{
		switch(type)
		{
					// Same three-way match, using the trickster members.
					case EPassiveSkillType.eSKILL_ATTACK_UP_TRICKSTER:
					case EPassiveSkillType.eSKILL_HP_UP_TRICKSTER:

		case EPassiveSkillType.eSKILL_ATK_HP_UP_TRICKSTER:			// 공격력, 체력 증가 - 트릭스터
			return	true;
		}
		
		return	false;
	}

	// 매지션 스킬인지 검사
	public static bool	IsMagicianUpType(EPassiveSkillType type)
	{
		switch(type)
		{
					// Same three-way match, using the magician members.
					case EPassiveSkillType.eSKILL_ATTACK_UP_MAGICIAN:
					case EPassiveSkillType.eSKILL_HP_UP_MAGICIAN:

		case EPassiveSkillType.eSKILL_ATK_HP_UP_MAGICIAN:			// 공격력, 체력 증가 - 매지션
			return	true;
		}
		
		return	false;
	}

	// 드래곤 스킬인지 검사
	public static bool	IsDragonUpType(EPassiveSkillType type)
	{
		switch(type)
		{
		// Same three-way match, using the dragon members.
		case EPassiveSkillType.eSKILL_ATTACK_UP_DRAGON:
		case EPassiveSkillType.eSKILL_HP_UP_DRAGON:
			
		case EPassiveSkillType.eSKILL_ATK_HP_UP_DRAGON:			// 공격력, 체력 증가 - 드래곤
			return	true;
		}
		
		return	false;
	}
	
	// 머신 스킬인지 검사
	public static bool	IsMachineUpType(EPassiveSkillType type)
	{
		switch(type)
		{
		// Same three-way match, using the machine members.
		case EPassiveSkillType.eSKILL_ATTACK_UP_MACHINE:
		case EPassiveSkillType.eSKILL_HP_UP_MACHINE:
			
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MACHINE:			// 공격력, 체력 증가 - 머신
			return	true;
		}
		
		return	false;
	}
	
	// 몬스터 스킬인지 검사
	public static bool	IsMonsterUpType(EPassiveSkillType type)
	{
		switch(type)
		{
		// Same three-way match, using the monster members.
		case EPassiveSkillType.eSKILL_ATTACK_UP_MONSTER:
		case EPassiveSkillType.eSKILL_HP_UP_MONSTER:
			
		case EPassiveSkillType.eSKILL_ATK_HP_UP_MONSTER:		// 공격력, 체력 증가 - 몬스터
			return	true;
		}
		
		return	false;
	}
	
	// 갓 스킬인지 검사
	public static bool	IsGodUpType(EPassiveSkillType type)
	{
		switch(type)
		{
		// Same three-way match, using the god members.
		case EPassiveSkillType.eSKILL_ATTACK_UP_GOD:
		case EPassiveSkillType.eSKILL_HP_UP_GOD:
			
		case EPassiveSkillType.eSKILL_ATK_HP_UP_GOD:			// 공격력, 체력 증가 - 갓
			return	true;
		}
		
		return	false;
	}

	// 따로 타입이 없는 일반적인 스킬인지 검사
	public static bool	IsGeneralSkillType(EPassiveSkillType type)
	{
		// These are the skills that name neither an element nor a card class. The two stun scope
		// levels are listed here even though they are declared after the class pairs.
		switch(type)
		{
		case EPassiveSkillType.eSKILL_COUNTER:				// 카운터 - 적의 공격을 받았을 때 공격한 적에게 일정 확률에 따라 일정 공격력의 대미지
		case EPassiveSkillType.eSKILL_CRITICAL:				// 크리티컬 - 일정 확률에 따라 일정 대미지 증가
		case EPassiveSkillType.eSKILL_IRON:					// 철벽 - 일정한 대미지 이하는 받지 않음
		case EPassiveSkillType.eSKILL_BLOOD:					// 피해량 변환기 - 전투중 타격이 발생할때마다, 회복기가 상승
		case EPassiveSkillType.eSKILL_EXP_BONUS:				// 경험치 보너스 - 스테이지 완료시 얻는 경험치가 증가함
		case EPassiveSkillType.eSKILL_STAR_BONUS:			// 장식석 보너스 - 스테이지 완료시 얻는 장식석이 증가함
		case EPassiveSkillType.eSKILL_STUN_TIME_UP:		// 스턴 기간 보너스 - 스턴 기간 증가
		case EPassiveSkillType.eSKILL_STUN_SCOPE_LV1:	// 광역스턴 하나 올림
		case EPassiveSkillType.eSKILL_STUN_SCOPE_LV2:	// 광역스턴 또 하나 올림
			return	true;
		}

		// Out-of-range values cast to the enum also land here and return false.
		return	false;
	}


	// 카드 타입으로 스킬 매치 체크
	public static bool	IsSkillTypeMatch(CommonDefine.EType cardType, EPassiveSkillType skillType)
	{
		// A card type with no case here, or a skill outside the matched class set, returns false.
		// So element skills, general skills and NONE never match a card through this method.
		switch(cardType)
		{
		case CommonDefine.EType.eTYPE_FIGHTER:
			return	IsFighterUpType(skillType);

		case CommonDefine.EType.eTYPE_HEALER:
			return	IsHealerUpType(skillType);

		case CommonDefine.EType.eTYPE_TRICKSTER:
			return	IsTricksterUpType(skillType);

		case CommonDefine.EType.eTYPE_MAGICIAN:
			return	IsMagicianUpType(skillType);

		case CommonDefine.EType.eTYPE_DRAGON:
			return	IsDragonUpType(skillType);

		case CommonDefine.EType.eTYPE_MACHINE:
			return	IsMachineUpType(skillType);

		case CommonDefine.EType.eTYPE_MONSTER:
			return	IsMonsterUpType(skillType);

		case CommonDefine.EType.eTYPE_GOD:
			return	IsGodUpType(skillType);
		}

		// Also reached for out-of-range card type values, which match no case.
		return	false;
	}
}
