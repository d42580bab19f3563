/*
 * Level-to-value curves built on IProgression: power, exponential and saturating base curves, plus
 * wrappers that take the maximum, minimum, sum or product of two curves, or add a constant to one
 * curve or scale it. Each wrapper keeps its inner curves and evaluates them at the same level on
 * every call, so curves nest into trees of any depth. Constructors check their constants, while
 * the wrappers store their inner curves as given.
 */
using System;
using UnityEngine;

namespace Utility
{
	public static class ProgressionFactory
	{
		private class PolynomialProgression : IProgression
		{
			private double exponent;
			
			public PolynomialProgression(double exponent)
			{
				// Rejects a zero exponent, which would make every level give 1.
				Assert.IsNotEqualTo (exponent, 0);
				this.exponent = exponent;
			}
			
			public double GetValue(double level)
			{
				// E.g. exponent 2 at level 3 gives 9; exponent 0.5 at level 16 gives 4.
				return Math.Pow(level, exponent);
			}
		}
		
		private class ExponentialProgression : IProgression
		{
			private double baseValue;
			
			public ExponentialProgression(double baseValue)
			{
				Assert.IsNotEqualTo (baseValue, 0);
				this.baseValue = baseValue;
			}
			
			public double GetValue(double level)
			{
				// E.g. base 1.1 at level 10 gives about 2.59, growing by 10% per level.
				return Math.Pow(baseValue, level);
			}
		}
		
		private class InverseGeometricProgression : IProgression
		{
			private double progressionRate;
			
			public InverseGeometricProgression(double progressionRate)
			{
				// The rate must lie strictly between 0 and 1, so the value rises from 0 at level 0
				// toward 1 without reaching it.
				Assert.IsGreaterThan(progressionRate, 0);
				Assert.IsLessThan(progressionRate, 1);
				this.progressionRate = progressionRate;
			}
			
			public double GetValue(double level)
			{
				// E.g. rate 0.5 at level 3 gives 1 − 0.125 = 0.875.
				return 1f - Math.Pow(progressionRate, level);
			}
		}

		private class MaxCombinedProgression : IProgression
		{
			private IProgression progression1;
			private IProgression progression2;
			
			public MaxCombinedProgression(IProgression progression1, IProgression progression2)
			{
				this.progression1 = progression1;
				this.progression2 = progression2;
			}
			
			public double GetValue(double level)
			{
				// E.g. level 2 with curves x² and 3x gives max(4, 6) = 6.
				return Math.Max(progression1.GetValue(level), progression2.GetValue(level));
			}
		}
		
		private class MinCombinedProgression : IProgression
		{
			private IProgression progression1;
			private IProgression progression2;
			
			public MinCombinedProgression(IProgression progression1, IProgression progression2)
			{
				this.progression1 = progression1;
				this.progression2 = progression2;
			}
			
			public double GetValue(double level)
			{
				// E.g. level 4 with curves x² and 3x gives min(16, 12) = 12.
				return Math.Min(progression1.GetValue(level), progression2.GetValue(level));
			}
		}
		
		private class AddCombinedProgression : IProgression
		{
			private IProgression progression1;
			private IProgression progression2;
			
			public AddCombinedProgression(IProgression progression1, IProgression progression2)
			{
				this.progression1 = progression1;
				this.progression2 = progression2;
			}
			
			public double GetValue(double level)
			{
				// E.g. level 3 with curves x² and 3x gives 9 + 9 = 18.
				return progression1.GetValue(level) + progression2.GetValue(level);
			}
		}
		
		private class MultCombinedProgression : IProgression
		{
			private IProgression progression1;
			private IProgression progression2;
			
			public MultCombinedProgression(IProgression progression1, IProgression progression2)
			{
				this.progression1 = progression1;
				this.progression2 = progression2;
			}
			
			public double GetValue(double level)
			{
				// E.g. level 2 with curves x² and 3x gives 4 × 6 = 24.
				return progression1.GetValue(level) * progression2.GetValue(level);
			}
		}
		
		
		private class AddProgression : IProgression
		{
			private double addValue;
			private IProgression progression;

			public AddProgression(double addValue, IProgression progression)
			{
				this.addValue = addValue;
				this.progression = progression;
			}
			
			public double GetValue(double level)
			{
				// Shifts the inner curve by a constant; e.g. 10 plus x² at level 3 gives 19.
				return addValue + progression.GetValue(level);
			}
		}
		
		private class MultProgression : IProgression
		{
			private double multValue;
			private IProgression progression;
			
			public MultProgression(double multValue, IProgression progression)
			{
				this.multValue = multValue;
				this.progression = progression;
			}
			
			public double GetValue(double level)
			{
				// Scales the inner curve; e.g. 2 times 1.1 to the power of the level, at level 10,
				// gives about 5.19.
				return multValue * progression.GetValue(level);
			}
		}
	}
}
