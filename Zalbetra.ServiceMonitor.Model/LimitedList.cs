/*
 * Thread-safe list kept newest first, capped by item count and optionally by age. Each item is
 * wrapped in Timestamped with the time provider's clock at insertion. AddToTop inserts at index 0
 * and then trims by count and by age, and reads trim by age again before copying out. Every access
 * to items happens under a lock on that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Zalbetra.ServiceMonitor.Framework;
using Zalbetra.ServiceMonitor.Model.Extensions.Core;

namespace Zalbetra.ServiceMonitor.Model
{
    public class LimitedList<T>
    {
        private readonly string name;
        private readonly int maximumItemCount;
        /// <summary>
        /// Null when built through the two-argument constructor, which turns age eviction off.
        /// </summary>
        [CanBeNull] private readonly Duration maximumAge;
        /// <summary>
        /// Defaults to the system clock. SetTimeProvider swaps it, which affects timestamps and age
        /// checks from then on.
        /// </summary>
        private ITimeProvider timeProvider = new SystemTimeProvider();
        private readonly List<Timestamped<T>> items = new List<Timestamped<T>>();

        public LimitedList(string name, int maximumItemCount) : this(name, maximumItemCount, null)
        {
        }

        public LimitedList(string name, int maximumItemCount, Duration maximumAge)
        {
            this.name = name;
            this.maximumItemCount = maximumItemCount;
            this.maximumAge = maximumAge;
        }

        internal void SetTimeProvider(ITimeProvider newTimeProvider)
        {
            timeProvider = newTimeProvider;
        }

        public void Clear()
        {
            lock (items) items.Clear();
        }

        public void AddToTop(T request)
        {
            lock (items)
            {
                items.Insert(0, new Timestamped<T>(timeProvider.GetCurrent(), request));
                EvictItemsBasedOnNumber();
                EvictItemsBasedOnAge();
            }
        }

        /// <summary>
        /// Drops the last, oldest entry. One removal is enough to hold the cap because AddToTop
        /// adds one item per call.
        /// </summary>
        private void EvictItemsBasedOnNumber()
        {
            if (items.Count > maximumItemCount)
                items.RemoveAt(items.Count - 1);
        }

        /// <summary>
        /// Removes entries strictly older than maximumAge: with a 5-minute limit, an item stamped
        /// 10:00 survives a check at 10:05 and is removed at 10:06. Callers must hold the lock.
        /// </summary>
        private void EvictItemsBasedOnAge()
        {
            if (maximumAge != null)
            {
                DateTime now = timeProvider.GetCurrent();
                items.RemoveAll(i => (now - i.DateTime) > maximumAge.ToTimeSpan());
            }
        }


        public string Name
        {
            get { return name; }
        }

        public int MaximumItemCount
        {
            get { return maximumItemCount; }
        }

        /// <summary>
        /// Evicts stale items first, then returns a new list, so callers can keep or change it
        /// without touching this one.
        /// </summary>
        public IList<T> GetItemsNewestFirst()
        {
            lock (items)
            {
                EvictItemsBasedOnAge();
                return items.Select(i => i.Item).ToList();
            }
        }

        /// <summary>
        /// Returns default(T) when the list is empty; because items are ordered newest first, the
        /// last one is the oldest.
        /// </summary>
        [CanBeNull]
        public T OldestItemOrDefault
        {
            get { return GetItemsNewestFirst().LastOrDefault(); }
        }

        [CanBeNull]
        public T NewestItemOrDefault
        {
            get { return GetItemsNewestFirst().FirstOrDefault(); }
        }

        public int ItemCount
        {
            // Counts without age eviction, so the count can include items that GetItemsNewestFirst
            // would drop.
            get { lock (items) return items.Count; }
        }

        /// <summary>
        /// Example: a maximum of 10 and the name "request" give "Last 10 requests", and a maximum
        /// of 1 gives "Last 1 request". A maximum age appends " (max age ...)" using the Duration's
        /// text.
        /// </summary>
        public string Summary()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Last {0} ", MaximumItemCount);
            sb.Append(Name);
            sb.Append(MaximumItemCount == 1 ? "" : "s");
            if (maximumAge != null)
                sb.AppendFormat(" (max age {0})", maximumAge);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Pairs an item with the time it was added, which is what the age check compares against.
    /// </summary>
    internal class Timestamped<T>
    {
        private readonly DateTime dateTime;
        private readonly T item;

        internal Timestamped(DateTime dateTime, T item)
        {
            this.dateTime = dateTime;
            this.item = item;
        }

        internal DateTime DateTime
        {
            get { return dateTime; }
        }

        internal T Item
        {
            get { return item; }
        }
    }
}
