// Stand-in for the Boo runtime's generator state machine base (Boo.Lang.GenericGeneratorEnumerator<T>).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		// Where MoveNext resumes: 0 before the first step; each subclass numbers the rest.
		protected int _state;
		T _current;

		public T Current
		{
			get { return _current; }
		}

		object IEnumerator.Current
		{
			get { return _current; }
		}

		// A generator whose body declares no steps yields nothing.
		public virtual bool MoveNext()
		{
			return false;
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}
