/*
 * Holds a current and previous interval pair that cannot change after construction, with equality
 * that compares both numbers. Save uses it to skip writing a pair equal to the last one written.
 */
namespace DradaVio.FwdSvc2 {
    using System;

    [Serializable]
    public sealed class WatchNoChangesThreadState : IEquatable<WatchNoChangesThreadState> {
        ulong _currentInterval;
        ulong _previousInterval;

        public ulong CurrentInterval { get { return _currentInterval; } }

        public ulong PreviousInterval { get { return _previousInterval; } }

        public WatchNoChangesThreadState(ulong currentInterval, ulong previousInterval) {
            _currentInterval = currentInterval;
            _previousInterval = previousInterval;
        }

        public bool Equals(WatchNoChangesThreadState other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            return other._currentInterval == _currentInterval && other._previousInterval == _previousInterval;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // Requires the exact type; a null or any other type compares unequal.
            if (obj.GetType() != typeof(WatchNoChangesThreadState)) {
                return false;
            }
            return Equals((WatchNoChangesThreadState)obj);
        }

        public override int GetHashCode() {
            unchecked {
                // Multiplying by 397 before the xor makes swapped pairs hash differently: (1,2)
                // gives 399 and (2,1) gives 795.
                return (_currentInterval.GetHashCode() * 397) ^ _previousInterval.GetHashCode();
            }
        }

        /// <summary>
        /// Calls the static object.Equals, which is true for two nulls, false when only one is
        /// null, and otherwise uses Equals(object); comparing with == here would call this operator
        /// again.
        /// </summary>
        public static bool operator ==(WatchNoChangesThreadState left, WatchNoChangesThreadState right) {
            return Equals(left, right);
        }

        public static bool operator !=(WatchNoChangesThreadState left, WatchNoChangesThreadState right) {
            return !Equals(left, right);
        }
    }
}
