/*
 * Turns work into whole produced units for one worker. Manual clicks and timed automatic ticks
 * both feed AddWork, which converts work into fractional Progress measured against WorkCost.
 * AddWork passes whole units to the subclass through AddUnit and keeps the remainder. Subclasses
 * supply the powers, cost and selection state, and the automatic rate is scaled by
 * Spells.Instance.SpellPower(1). Moving the selection clears Progress, and UnlockNextSelection and
 * IsWorkAvailable are hooks called around each batch of units.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public abstract class AbstractWorkerControl : IWorkerControl {
	private UnityEvent criticalHitOccur = new UnityEvent();
	/// <summary>
	/// Time.realtimeSinceStartup of the last accepted click, used to drop clicks that come less
	/// than 0.1 seconds apart.
	/// </summary>
	private float lastManualAction;
	private UnityEvent selectionChanged = new UnityEvent();
	private UnityEvent unitAdded = new UnityEvent();

	protected AbstractWorkerControl() {}

	#region abstract
	public abstract string Name { get; }

	public abstract string ActionName { get; }

	protected abstract void AddUnit(long amount);

	public abstract double Progress { get; protected set; }

	public abstract int SelectionId { get; protected set; }

	public abstract int MaxSelectionId { get; protected set; }

	public abstract double WorkCost { get; }

	public abstract double ManualPower { get; }

	public abstract double AutoPower { get; }
	#endregion
	#region Events

	public UnityEvent CriticalHitOccur { get { return criticalHitOccur; } }

	public UnityEvent SelectionChanged { get { return selectionChanged; } }

	public UnityEvent UnitAdded { get { return unitAdded; } }
	#endregion
	#region virtual

	public virtual int MaxWorkPerSecond { get { return 5; } }

	public virtual string RequirementName { get { return string.Empty; } }

	/// reports full progress when the automatic work reaches the per-second cap and work is available
	public double PublicProgress {
		get {
			// Automatic rate in units per second: AutoPower 60, spell power 1 and WorkCost 10 give
			// 6, which reaches the default cap of 5, so the bar reports full instead of the
			// carried fraction.
			if (AutoPower*Spells.Instance.SpellPower(1)/WorkCost >= MaxWorkPerSecond && IsWorkAvailable()) {
				return 1;
			}

			return Progress;
		}
	}

	public virtual string ProgressMessage { get { return string.Empty; } }

	public double ItemPerSecond {
		// Same rate that AutoAction produces, capped at MaxWorkPerSecond.
		get { return Math.Min(MaxWorkPerSecond, AutoPower*Spells.Instance.SpellPower(1)/WorkCost); }
	}

	public double ItemPerClick { get { return Math.Min(1, ManualPower/WorkCost); } }

	public virtual string[,] AdditionalInformation { get { return new string[0, 0]; } }

	public virtual long QuantityRequired { get { return 0; } }
	#endregion

	public void ManualAction() {
		// A click within 0.1 s of the last accepted one is ignored and does not move the
		// timestamp.
		if (Time.realtimeSinceStartup - lastManualAction > 0.1) {
			double workeToAdd = Math.Min(ManualPower, WorkCost);
			AddWork(workeToAdd);
			lastManualAction = Time.realtimeSinceStartup;
		}
	}

	public virtual void AutoAction(double timePast) {
		// Capping at WorkCost*MaxWorkPerSecond limits output to MaxWorkPerSecond units per second;
		// AutoPower 100, spell power 2 and WorkCost 10 give min(200, 50) = 50, and timePast 0.5
		// then adds 25 work, or 2.5 units.
		double workToAdd = Math.Min(AutoPower*Spells.Instance.SpellPower(1), WorkCost*MaxWorkPerSecond);
		workToAdd *= timePast;
		AddWork(workToAdd);
	}

	protected void AddWork(double workToAdd) {
		if (!IsWorkAvailable()) {
			Progress = 0;
			return;
		}

		// WorkCost 10, Progress 0.4 and 25 work give 2.9, so 2 units are added and 0.9 is carried
		// over.
		double progressToAdd = workToAdd/WorkCost;
		double newProgress = Progress + progressToAdd;
		long amountToBeAdded = (long) newProgress;

		if (amountToBeAdded >= 1) {
			AddUnit(amountToBeAdded);
			UnlockNextSelection();
		}

		// AddUnit may use up the available work, in which case the carried fraction is dropped
		// rather than kept.
		if (!IsWorkAvailable()) {
			Progress = 0;
		}
		else {
			Progress = newProgress - amountToBeAdded;
		}
	}

	protected virtual bool IsWorkAvailable() {
		return true;
	}

	public bool CanMoveSelection(int direction) {
		int possibleNewSelectionId = SelectionId + direction;

		return possibleNewSelectionId >= 0 && possibleNewSelectionId <= MaxSelectionId;
	}

	public void MoveSelection(int direction) {
		if (!CanMoveSelection(direction)) {
			return;
		}

		// Progress belongs to the old selection, so it is cleared before the id changes and
		// listeners are told.
		Progress = 0;
		SelectionId += direction;
		SelectionChanged.Invoke();
	}

	public bool CanMoveToSelection(int newSelectionId) {
		return CanMoveSelection(newSelectionId - SelectionId);
	}

	public void MoveToSelection(int newSelectionId) {
		MoveSelection(newSelectionId - SelectionId);
	}

	public virtual void ResetData() {
		Progress = 0;
		SelectionId = 0;
		MaxSelectionId = 0;
	}

	/// <summary>
	/// Gets a number stochastically or not, it depends how big is amount.
	/// It has as the expected value the correct number, but it can be far away from it.
	/// </summary>
	/// <returns>The unit to add after checking for a critical hit.</returns>
	/// <param name="critChance">Chance of a critical hit, max 1.</param>
	/// <param name="amount">Amount of units that would be created.</param>
	protected long GetCriticalUnitToAdd(double critChance, long amount) {
		// When spell power 2 reports 1, every unit counts as critical and no roll happens.
		if (Spells.Instance.SpellPower(2) == 1) {
			return amount;
		}
		else {
			// Small amounts roll Random.value once per unit, so 3 units at chance 0.3 can give
			// anywhere from 0 to 3.
			if (amount < 10) {
				long amountToAdd = 0;
				for (int i = 0; i < amount; i++) {
					if (critChance > UnityEngine.Random.value) {
						amountToAdd++;
					}
				}
				return amountToAdd;
			}
			else {
				// Larger amounts use the truncated expected value: 25 units at 0.3 give 7.
				return (long) (amount*critChance);
			}
		}
	}

	protected virtual void UnlockNextSelection() {}
}
