/*
 * Contract a worker exposes to its controls: events for critical hits, selection changes and added
 * units; read-only names, progress, cost, power, output rates and required quantity; a
 * two-dimensional string table of extra information; and actions for manual work, automatic work
 * over an elapsed time, and moving the selection by a direction or to an id, each move with a
 * matching check.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public interface IWorkerControl
{
	UnityEvent CriticalHitOccur { get; }

	UnityEvent SelectionChanged { get; }

	UnityEvent UnitAdded { get; }

	string RequirementName { get; }

	string Name { get; }

	string ActionName { get; }

	double PublicProgress { get; }
	
	double Progress { get; }

	string ProgressMessage { get; }

	double WorkCost { get; }

	double ManualPower { get; }
	
	double AutoPower { get; }

	string[,] AdditionalInformation { get; }

	long QuantityRequired { get; }
	double ItemPerSecond { get; }
	double ItemPerClick { get; }

	void ManualAction();

	void AutoAction(double timePast);

	bool CanMoveSelection (int direction);

	void MoveSelection (int direction);

	bool CanMoveToSelection (int newSelectionId);

	void MoveToSelection (int newSelectionId);
}
