/*
 * Describes a stored program for listing and sorting: its key, name, target PLC and status flags.
 * The constructor fixes all of these and they are exposed only through getters, so an instance
 * never changes after creation. Several getters shape raw values for display. Name puts a resource
 * text in place of a missing name, PlcIdAsString turns non-positive ids into a dash, and
 * IsModified hides the flag unless the program is active. CompareTo orders references by that
 * display Name, so collections of them sort with the default comparer.
 */
using System;
using Sensor.Properties;

namespace Sensor.Model
{
    /// <summary>
    /// Represents a reference to a program applicable for comparing.
    /// </summary>
    public class ProgramReference : IComparable
    {
        private bool isActive;
        private bool isOnFlash;
        private bool isStartup;
        /// <summary>
        /// Stored exactly as passed, but only reported through IsModified together with isActive.
        /// </summary>
        private bool isModified;

        private string name;
        private short key;
        private short plcID;

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }

        public bool IsOnFlash
        {
            get
            {
                return this.isOnFlash;
            }
        }

        public bool IsStartup
        {
            get
            {
                return this.isStartup;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is modified.
        /// This value is valid only when <see cref="IsActive"/> is true.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return this.IsActive && this.isModified;
            }
        }

        public string Name
        {
            get
            {
                // Null and empty names both map to the resource text, so untitled programs show
                // and sort under that same text.
                if (string.IsNullOrEmpty(this.name))
                {
                    return Resources.UntitledProgramName;
                }
                return this.name;
            }
        }

        public short Key
        {
            get
            {
                return this.key;
            }
        }

        public short PlcID
        {
            get
            {
                return this.plcID;
            }
        }

        public string PlcIdAsString
        {
            get
            {
                // Zero and negative ids print as a dash; for example, an id of 3 gives "3" and an
                // id of 0 gives "-".
                if (plcID > 0)
                {
                    return plcID.ToString();
                }
                return "-";
            }		
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramReference"/> class.
        /// </summary>
        /// <param name="name">The name of the program.</param>
        /// <param name="key">The unique key of the program.</param>
        /// <param name="plcID">The id that identifies which PLC the program is for.</param>
        /// <param name="isActive">If set to <c>true</c> the program is the active program.</param>
        /// <param name="isOnFlash">if set to <c>true</c> the program is on the flash of the PLC.</param>
        /// <param name="isStartup">if set to <c>true</c> the program is the program set to start after reset.</param>
        /// <param name="isModified">if set to <c>true</c> the program has been modified.</param>
        public ProgramReference(short key, string name, short plcID,
            bool isActive, bool isOnFlash, bool isStartup, bool isModified)
        {
            this.key = key;
            this.name = name;
            this.plcID = plcID;
            this.isActive = isActive;
            this.isOnFlash = isOnFlash;
            this.isStartup = isStartup;            
            this.isModified = isModified;            
        }
        
        /// <summary>
        /// Compares the current instance with another program reference by name.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.
        /// This object must be a non-null <see cref="ProgramReference"/>.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the value parameter.
        /// </returns>
        public int CompareTo(object obj)
        {
            // An argument of any other type throws InvalidCastException here; null passes the cast
            // but throws NullReferenceException when its Name is read.
            var programReference = (ProgramReference)obj;
            // Compares display names using the current culture's rules, so two untitled references
            // compare as equal.
            return String.Compare(this.Name, programReference.Name);
        }
    }
}
