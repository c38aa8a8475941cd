/*
 * Holds a serializable snapshot of one Function's outcome. CreateFunctionResult reads the key,
 * name, type code, cycle time and pass flag straight from the function, and reads the value and
 * file results from its Context. Because it is a struct, a default instance has null Name,
 * ValueResults and FileResults and zero numbers.
 */
using System;
using System.Collections.Generic;
using Sensor.Model;

namespace Sensor.Forms
{
	[Serializable]
	public struct FunctionResult
	{
		private short typeCode;
		public short TypeCode
		{
			get { return typeCode; }
			set { typeCode = value; }
		}

		private short key;
		public short Key
		{
			get { return key; }
			set { key = value; }
		}

		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private int cycleTime;
		public int CycleTime
		{
			get { return cycleTime; }
			set { cycleTime = value; }
		}

		private bool result;
		public bool Result
		{
			get { return result; }
			set { result = value; }
		}

		private IDictionary<string, string> valueResults;
		public IDictionary<string, string> ValueResults
		{
			get { return valueResults; }
			set { valueResults = value; }
		}

		private string fileResults;
		public string FileResults
		{
			get { return fileResults; }
			set { fileResults = value; }
		}

		/// <summary>
		/// A null function, or a function whose Context is null, throws NullReferenceException
		/// here. The dictionary reference from FormattedResults is stored as returned, with no new
		/// dictionary built here.
		/// </summary>
		public static FunctionResult CreateFunctionResult(Function function)
		{
			return new FunctionResult
				{
					CycleTime = function.CycleTime,
					FileResults = function.Context.FileFormattedResults,
					Key = function.Key,
					Name = function.Name,
					Result = function.Result,
					TypeCode = function.TypeCode,
					ValueResults= function.Context.FormattedResults
				};
		}

	}
}
