/*
 * A hand-written iterator state machine that yields a fixed sequence of eight ints, three of which
 * are XORed with the value of the start field. GetEnumerator reuses this object only when its
 * state is -2 and the call comes from the thread that created it. Otherwise it makes a fresh
 * iterator at state 0. Either way it copies start into startValue.
 */
using System;
using System.Diagnostics;
using System.Threading;

	internal static class Iterators
	{
		internal sealed class IntSequenceIterator : IEntryCollection<int>, IIterable, IItemEnumerator<int>, IFlushable, ILegacyEnumerator
		{
			private int state;

			private int current;

			private int initialThreadId;

			private int startValue;

			public int start;

			[DebuggerHidden]
			public IntSequenceIterator(int initialState)
			{
				state = initialState;
				initialThreadId = Thread.CurrentThread.ManagedThreadId;
			}

			/// <summary>
			/// Nothing to release, so this is empty.
			/// </summary>
			[DebuggerHidden]
			void IFlushable.Flush()
			{
			}

			bool ILegacyEnumerator.MoveNext()
			{
				switch (state)
				{
				default:
					return false;
				case 0:
					// State is -1 while a step runs and then moves to the next case; any state
					// outside 0 to 8 returns false.
					state = -1;
					current = -1652494849;
					state = 1;
					return true;
				case 1:
					state = -1;
					current = startValue ^ -715772364;
					state = 2;
					return true;
				case 2:
					state = -1;
					current = -1485605463;
					state = 3;
					return true;
				case 3:
					state = -1;
					// Same value as the second element, since both use the same XOR constant.
					current = startValue ^ -715772364;
					state = 4;
					return true;
				case 4:
					state = -1;
					current = -811794681;
					state = 5;
					return true;
				case 5:
					state = -1;
					current = startValue ^ 1567349449;
					state = 6;
					return true;
				case 6:
					state = -1;
					current = 205858285;
					state = 7;
					return true;
				case 7:
					state = -1;
					current = 571656630;
					state = 8;
					return true;
				case 8:
					// After the eighth value the iterator stays at -1, so further MoveNext calls
					// keep returning false.
					state = -1;
					return false;
				}
			}

			[DebuggerHidden]
			int IItemEnumerator<int>.CurrentValue()
			{
				return current;
			}

			[DebuggerHidden]
			void ILegacyEnumerator.Reset()
			{
				// Restart by calling GetEnumerator again instead.
				throw new NotSupportedException();
			}

			[DebuggerHidden]
			object ILegacyEnumerator.CurrentValue()
			{
				return current;
			}

			[DebuggerHidden]
			IItemEnumerator<int> IEntryCollection<int>.GetEnumerator()
			{
				IntSequenceIterator result;
				if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
				{
					state = 0;
					result = this;
				}
				else
				{
					result = new IntSequenceIterator(0);
				}
				// start is read only here, so it must be set before enumeration begins; later
				// changes do not reach a running enumerator.
				result.startValue = start;
				return result;
			}

			[DebuggerHidden]
			ILegacyEnumerator IIterable.CreateEnumerator()
			{
				return ((IEntryCollection<int>)this).GetEnumerator();
			}
		}
	}
