using System.Runtime.Serialization;

namespace Utility.CSavable
{
    /// <summary>
    /// Interface for all the CSave Saving Manager
    /// </summary>
    public interface ICSaveManager : ISerializable, ICSaveData
    {
        /// <summary>
        /// Save the Managed Data
        /// </summary>
        void Save();

        /// <summary>
        /// Convert the managed date in a serialized string
        /// </summary>
        /// <returns>A serialized string</returns>
		string Export();

        /// <summary>
        /// Load the Managed Data
        /// </summary>
		bool Load();

        /// <summary>
        /// Convert a serialized string in managed date
        /// </summary>
        /// <param name="stringData">A serialized string</param>
		bool Import(string stringData);
    }
}
