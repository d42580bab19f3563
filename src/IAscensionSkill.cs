using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Contract for an ascension skill; listeners are told through AscensionSkillChanged whenever it
/// changes.
/// </summary>
public interface IAscensionSkill
{
    /// <summary>
    /// Raised when the skill level or effect changes so dependent displays refresh.
    /// </summary>
    UnityEvent AscensionSkillChanged { get; }

	/// <summary>
	/// Gets the skill level
	/// </summary>
	/// <value>The skill level</value>
	int Level { get; }
	
	/// <summary>
	/// Gets the level when unlocking this skill
	/// </summary>
    double UnlockLevel { get; }
	
	/// <summary>
	/// Gets the skill name
	/// </summary>
	/// <value>The skill name.</value>
	string Name { get; }
	
	/// <summary>
	/// Gets the skill definition
	/// </summary>
	string Definition {get;}
    
	/// <summary>
	/// Gets the current skill power
	/// </summary>
	double Power { get; }

	/// <summary>
	/// return true if one skill point can be converted in good effect
	/// </summary>
	bool CanChangeSkillPoint();

	/// <summary>
	/// Apply the skill to the correct damage or progresssion algorithm
	/// </summary>
	void ApplySkill();
}
