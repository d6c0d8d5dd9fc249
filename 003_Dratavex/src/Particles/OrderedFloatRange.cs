using System.Runtime.CompilerServices;

namespace Dratavex.Particles
{
    public class OrderedFloatRange
    {
        public event ChangedHandler Changed;
        public delegate void ChangedHandler();


        private float low_, high_;

        public float Low { 
            #if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
			#endif
			get { return low_; } 
            #if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
			#endif
			set { SetLow(value); } 
        }

        public float High { 
            #if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
			#endif
			get { return high_; } 
            #if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
			#endif
			set { SetHigh(value); }		}

        #region Methods
		
		#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
		#endif
		public void Set(float value)
        {
			if (value != low_ || value != high_)
			{
				low_ = value;
				high_ = value;
				if (Changed != null)
					Changed();
			}
        }

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public void Set(float low, float high)
        {
			float oldLow = low_;
			float oldHigh = high_;

			if (low < high)
			{
				low_ = low;
				high_ = high;
			}
			else
			{
				low_ = high;
				high_ = low;
			}

			if (Changed != null && (oldLow != low || oldHigh != high_))
				Changed();
        }

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public void SetLow(float low)
        {
			if (low == low_)
				return;

			low_ = low;
			if (high_ < low_)
				high_ = low_;

			if (Changed != null)
				Changed();
        }

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public void SetHigh(float high)
        {
			if (high == high_)
				return;

			high_ = high;
			if (low_ > high_)
				low_ = high_;

			if (Changed != null)
				Changed();
        }
        #endregion
    }
}
