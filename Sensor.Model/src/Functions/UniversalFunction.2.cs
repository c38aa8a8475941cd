/*
 * UniversalFunctionContext turns a UniversalFunction's five result slots into display strings, a
 * semicolon-separated file record and a slot-to-name map, and parses that record's name/value
 * fields back into display strings. ZeroTracking is a tracking-class function with type code 2047,
 * made by ZeroTrackingBuilder, whose context reports no results of its own. Both contexts pass
 * their display dictionary to the base ErrorTest along with the function's ResultType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sensor.Model;

namespace Sensor.Model.Functions
{
    public class UniversalFunctionContext : FunctionContext
    {
        public UniversalFunctionContext(UniversalFunction function) : base(function) { }

        public override IDictionary<string, string> FormattedResults
        {
            get
            {
                IDictionary<string, string> formattedResultsDictionary = new Dictionary<string, string>();

                UniversalFunction function = this.Function as UniversalFunction;

                IList<string> resultNames = function.ResultNameList;

                // Slots 0 to 4 are indexed directly, so ResultNameList must hold at least five
                // names; unnamed slots are skipped, and when two slots share a name the later
                // value overwrites the earlier one.
                for (int i = 0; i < 5; ++i)
                {
                    if (resultNames[i] != "")
                    {
                        // This uses no format provider, so the current culture picks the decimal
                        // separator, unlike the file record.
                        formattedResultsDictionary[resultNames[i]] = function.getResult(i).ToString();
                    }
                }

                // ErrorTest gets the filled dictionary by reference, so it may add entries or
                // replace the dictionary.
                ErrorTest(this.Function.ResultType, ref formattedResultsDictionary);

                return formattedResultsDictionary;
            }
        }

        public override string FileFormattedResults
        {
            get
            {
                // A fixed en-US provider writes values in the same format that GetFormattedResults
                // parses them with.
                IFormatProvider ifp = new System.Globalization.CultureInfo( "en-US" );

                UniversalFunction function = this.Function as UniversalFunction;

                IList<string> resultNames = function.ResultNameList;

                // The 10 after the header equals the number of name/value fields that follow,
                // which is the length GetFormattedResults requires.
                string fileFormattedResults = function.TypeCode + ";" + function.Name + ";" + function.Result.ToString() + ";" + function.CycleTime + ";10;";

                for (int i = 0; i < 5; ++i)
                {
                    // Empty names are written too, so all five pairs appear; names A to E with
                    // values 1.5 to 5.5 give A;1.5;B;2.5;C;3.5;D;4.5;E;5.5; ending in a semicolon.
                    fileFormattedResults += resultNames[i] + ";" + function.getResult( i ).ToString(ifp) + ";";
                }
 
                return fileFormattedResults;
            }
        }

        public override string TestAreaName
        {
            get
            {
                return "";
            }
        }

        public override short FunctionTypeCode
        {
            get
            {
                return UniversalFunction.UniversalFunctionTypeCode;
            }
        }

        public override string GetShortResult( int number )
        {
            return "";
        }
        
        /// <summary>
        /// Expects exactly ten fields alternating name and value, as FileFormattedResults writes
        /// them; new hides the base class's static method of the same name.
        /// </summary>
        public static new IDictionary<string, string> GetFormattedResults( string[] line )
        {
            IFormatProvider ifp = new System.Globalization.CultureInfo("en-US");
            IDictionary<string, string> formattedResultsDictionary = new Dictionary<string, string>();

            int lineLen = line.Length;

            if ( lineLen == 10 )
            {
                for ( int i = 0; i < 5; ++i )
                {
                    string res = line[i*2];
                    if (res != "")
                    {
                        try
                        {
                            // Parsing uses en-US but ToString re-formats in the current culture,
                            // so 2.5 shows as 2,5 under a decimal-comma culture; a value that
                            // fails to parse gets ParseError under its own name only.
                            formattedResultsDictionary[res] = double.Parse( line[i*2+1], ifp ).ToString();
                        }
                        catch
                        {
                            formattedResultsDictionary[res] = Sensor.Properties.Resources.ParseError;
                        }
                    }
                }
            }
            else
            {
                // Any other field count yields one ParseError entry under the empty key and no
                // results.
                formattedResultsDictionary[string.Empty] = Sensor.Properties.Resources.ParseError;
            }

            return formattedResultsDictionary;
        }

        public override Dictionary<int, string> GetProcessResults()
        {
            Dictionary<int, string> processResultsDictionary = new Dictionary<int, string>();
            
            IList<string> resultNames = ( this.Function as UniversalFunction ).ResultNameList;

            // Only named slots are added, so keys can skip indices: names A, empty, C give keys 0
            // and 2.
            for (int i = 0; i < 5; ++i)
            {
                if (resultNames[i] != "")
                {
                    processResultsDictionary.Add(i, resultNames[i]);
                }
            }

            return processResultsDictionary;
        }
    }

        /*----------------------------------------------------------------------------*/

    public class ZeroTracking : Function
    {
        public ZeroTracking(short key, Program parent, FunctionBuilder builder) : base(key, parent, builder) { }
        public override FunctionContext Context
        {
            // A fresh context is built on every read.
            get { return new ZeroTrackingContext(this); }
        }

        public readonly static short ZeroTrackingTypeCode = 2047;
        public readonly static List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.tracking };
    }

    public class ZeroTrackingBuilder : FunctionBuilder
    {
        public ZeroTrackingBuilder()
            : base(ZeroTracking.ZeroTrackingTypeCode, Sensor.Properties.Resources.FunctionTypeNameZeroTracking, ZeroTracking.Classes, null)
        {
        }

        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
        {
            // isTrackingFunction is not consulted; every call returns a ZeroTracking bound to this
            // builder.
            return new ZeroTracking(key, parent, this);
        }
    }

    public class ZeroTrackingContext : FunctionContext
    {
        public ZeroTrackingContext(ZeroTracking function) : base(function) { }
        public override IDictionary<string, string> FormattedResults
        {
            get
            {
                IDictionary<string, string> formattedResultsDictionary = new Dictionary<string, string>();
                // The dictionary starts empty, so it holds only what ErrorTest puts into it.
                ErrorTest(this.Function.ResultType, ref formattedResultsDictionary);
                return formattedResultsDictionary;
            }
        }

        public override string FileFormattedResults
        {
            get
            {
                return "";
            }
        }

        public override string TestAreaName
        {
            get
            {
                return Sensor.Properties.Resources.TestArea;
            }
        }

        public override short FunctionTypeCode
        {
            get
            {
                return ZeroTracking.ZeroTrackingTypeCode;
            }
        }

        public override string GetShortResult(int number)
        {
            return "";
        }

        public static new IDictionary<string, string> GetFormattedResults( string[] line )
        {
            // Returns an empty dictionary whatever the line holds, matching the empty
            // FileFormattedResults.
            return new Dictionary<string, string>();
        }
    }
}
