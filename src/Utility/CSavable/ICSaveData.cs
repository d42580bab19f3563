using System.Runtime.Serialization;

namespace Utility.CSavable
{
    /// <summary>
    /// Interface for all the CSave Serializable Data 
    /// </summary>
    public interface ICSaveData : ISerializable
    {

		/// <summary>
		/// Set default value.
		/// </summary>
		void SetDefaultValues();
    }
}
