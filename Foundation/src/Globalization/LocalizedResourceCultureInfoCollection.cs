using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace Foundation.Globalization
    {
    /// <summary>
    /// Represents a collection of cultures for which an assembly contains resources.
    /// </summary>
    public class LocalizedResourceCultureInfoCollection : ICollection<CultureInfo>
        {
        /// <summary>
        /// Creates an instance of the <see cref="LocalizedResourceCultureInfoCollection"/> class
        /// from the entry assembly (the assembly of the executing program).
        /// </summary>
        public LocalizedResourceCultureInfoCollection()
        : this(Assembly.GetEntryAssembly())
            { }

        /// <summary>
        /// Creates an instance of the <see cref="LocalizedResourceCultureInfoCollection"/> class
        /// from a <paramref name="source"/> assembly.
        /// </summary>
        /// <param name="source">The source.</param>
        public LocalizedResourceCultureInfoCollection(Assembly source)
            {
            // The parameterless constructor passes GetEntryAssembly, which can be null in
            // unmanaged hosts, and ends up here.
            if (source == null) throw new ArgumentNullException("source");

            CultureInfo[] cultInfos = CultureInfo.GetCultures(CultureTypes.NeutralCultures | CultureTypes.SpecificCultures);
            // The capacity is sized for the worst case, where every culture has resources.
            this.localizedCultures = new List<CultureInfo>(cultInfos.Length);

            object[] neutralResourcesLanguageAttributes = source.GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), false);

            if ((neutralResourcesLanguageAttributes != null)
            &&  (neutralResourcesLanguageAttributes.Length > 0) )
                {
                // Only the first attribute is used, because the attribute is declared once per
                // assembly.
                NeutralResourcesLanguageAttribute attr = neutralResourcesLanguageAttributes[0] as NeutralResourcesLanguageAttribute;
                CultureInfo neutralCultInf = CultureInfo.GetCultureInfo(attr.CultureName);

                // The neutral language is listed first because its resources live in the main
                // assembly and have no satellite; the invariant culture is excluded as it is not a
                // user choice.
                if (!neutralCultInf.Equals(CultureInfo.InvariantCulture))
                    {
                    this.localizedCultures.Add(neutralCultInf);
                    }
                }

            foreach (CultureInfo cult in cultInfos)
                {
                try
                    {
                    // A culture counts as localized only if a satellite assembly loads; a failure
                    // is treated as its absence, so any exception is ignored.
                    source.GetSatelliteAssembly(cult);

                    // If the neutral culture also has a satellite it can appear twice.
                    this.localizedCultures.Add(cult);
                    }
                catch (Exception)
                    {
                    }
                }
            }


        /// <summary>
        /// Not applicable: this collection is read-only.
        /// </summary>
        /// <param name="item">The item</param>
        public void Add(CultureInfo item)
            {
            // Throws InvalidOperationException rather than the NotSupportedException used by
            // ReadOnlyCollection.
            throw new System.InvalidOperationException("This collection is read only.");
            }


        /// <summary>
        /// Not applicable: this collection is read-only.
        /// </summary>
        public void Clear()
            {
            throw new System.InvalidOperationException("This collection is read only.");
            }


        /// <summary>
        /// Determines whether collection contains a specific
        /// <paramref name="item"/> to the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if item is found, false if not.</returns>
        public bool Contains(CultureInfo item)
            {
            return localizedCultures.Contains(item);
            }


        /// <summary>
        /// Copies the items of the collection, starting at the specified
        /// <paramref name="arrayIndex"/> of the specified
        /// <paramref name="array"/>.
        /// </summary>
        /// <param name="array">The array to copy the collection to.</param>
        /// <param name="arrayIndex">The start index to copy the collection to
        /// of <paramref name="array"/>.</param>
        public void CopyTo(CultureInfo[] array, int arrayIndex)
            {
            localizedCultures.CopyTo(array, arrayIndex);
            }


        /// <summary>
        /// Gets the number of cultures that are present in the collection.
        /// </summary>
        public int Count
            {
            get { return localizedCultures.Count; }
            }


        /// <summary>
        /// Gets a boolean value indicating whether the collection is read
        /// only (it is)
        /// </summary>
        public bool IsReadOnly
            {
            get { return true; }
            }


        /// <summary>
        /// Not applicable: this collection is read-only.
        /// </summary>
        public bool Remove(CultureInfo item)
            {
            throw new System.InvalidOperationException("This collection is read only.");
            }

        /// <summary>
        /// Returns an enumerator that iterates through this
        /// <see cref="LocalizedResourceCultureInfoCollection"/>.
        /// </summary>
        /// <returns>An enumerator for this culture collection.</returns>
        public IEnumerator<CultureInfo> GetEnumerator()
            {
            return localizedCultures.GetEnumerator();
            }


        /// <summary>
        /// Returns an enumerator that iterates through this
        /// <see cref="LocalizedResourceCultureInfoCollection"/>.
        /// </summary>
        /// <returns>An enumerator for this culture collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return ((System.Collections.IEnumerable)localizedCultures).GetEnumerator();
            }


        /// <summary>the  internal readonly list of localized cultures</summary>
        private readonly IList<CultureInfo> localizedCultures;
        }
    }
