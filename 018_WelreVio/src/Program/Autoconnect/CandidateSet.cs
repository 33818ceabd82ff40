/*
 * Wraps a list of connection candidates as an immutable value whose emptiness, size and summed
 * score come from the non-null candidates kept at construction. Emptiness is cached lazily, and
 * equality and hashing treat every empty set as equal, including the default instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreVio.Program.Autoconnect
{
    [DebuggerDisplay("Score = {Score}, Size = {Size}")]
    public readonly struct CandidateSet : IEquatable<CandidateSet>
    {
        /// <summary>
        /// Null in a default-constructed instance, which is why IsEmpty falls back to true.
        /// </summary>
        private readonly Lazy<bool> isEmpty;

        public int Size => this.Candidates?.Count(c => !c.IsEmpty()) ?? 0;

        /// <summary>
        /// Sums the candidate scores; a default instance with no list reports 0.
        /// </summary>
        public float Score => this.Candidates?.Select(c => c.Score).DefaultIfEmpty(int.MinValue).Sum() ?? 0;

        public static CandidateSet Empty { get; } = new();

        public bool IsEmpty => isEmpty?.Value ?? true;

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        public IList<ConnectionCandidate> Candidates { get; }

        /// <summary>
        /// Null entries are dropped before storing, so Size and Equals see only real candidate
        /// objects; the set is also empty when every remaining candidate is empty.
        /// </summary>
        public CandidateSet(IList<ConnectionCandidate> candidates)
        {
            candidates = candidates
                .Where(c => c != null)
                .ToArray();
            Candidates = candidates;

            isEmpty = new Lazy<bool>(() => candidates == null || candidates.Count == 0 || candidates.All(c => c.IsEmpty()));
        }

        public bool Equals(CandidateSet other)
        {
            if (this.IsEmpty)
            {
                return other.IsEmpty;
            }

            if (other.IsEmpty)
            {
                return false;
            }

            return this.Candidates.SequenceEqual(other.Candidates);
        }

        public override bool Equals(object obj)
        {
            return obj is CandidateSet other && Equals(other);
        }

        /// <summary>
        /// Hashes only the count, so sets that are equal by sequence also hash equally, and all
        /// empty sets hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.IsEmpty)
            {
                return 0;
            }

            return this.Candidates.Count.GetHashCode();
        }

        public override string ToString()
        {
            return "CandidateSet";
        }

        public static implicit operator CandidateSet(List<ConnectionCandidate> candidates)
        {
            return new CandidateSet(candidates.ToArray());
        }
    }
}
