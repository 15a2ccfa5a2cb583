/*
 * A Queue that also keeps a progress counter, held between zero and the item count.
 */
using System;
using System.Collections;
using System.Timers;
using System.Windows.Forms;

namespace GalnoDex
{
	public class JobQueue : System.Collections.Queue
	{
		private int ProgressElem;
		public JobQueue()
		{	
			ProgressElem = 0;
		}

		public int getProgressElem() 
		{
			return ProgressElem;
		}

		public void incProgressElem() 
		{
			if( ProgressElem<this.Count )
				ProgressElem++;
		}

		public void decProgressElem() 
		{
			if( ProgressElem > 0 )
				ProgressElem--;
		}

		public void EnqueueWithProgress( Object obj ) 
		{
			Enqueue( obj );
			// This runs after Enqueue, so Count already includes the new item and the increment is
			// allowed.
			incProgressElem();
		}
	}
}
