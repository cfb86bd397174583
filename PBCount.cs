/*
 * Static progress state shared across threads: step count, total, and abort and prompting flags,
 * plus title and prompt strings. Every counter and flag is a long accessed only through
 * Interlocked, so one thread can advance the count while another reads it. Flags are stored as 0
 * or 1 because Interlocked has no bool overloads.
 */
using System;
using System.Threading;
namespace OneTouchPhoto 
{
    public class PBCount 
    {
        /// <summary>
        /// Kept as long so Interlocked.Read gives atomic 64-bit reads even in a 32-bit process.
        /// </summary>
        private static long nStepCount = 0; 
        private static long nStepTotal = 0;
        private static long nStepAbort = 0;
        private static long nPrompting = 0;
        public static string ProgressTitle;
        public static string AbortPrompt;
        public static Int32 StepCount 
        {
            // The cast keeps only the low 32 bits if the count ever exceeds Int32 range.
            get { return ( Int32 )Interlocked.Read( ref nStepCount ); }
            set {  Interlocked.Exchange( ref nStepCount, value ); }
        }
        public static void IncCount() {
            Interlocked.Increment( ref nStepCount );
        }
        public static void IncCount( int nSteps ) {
            // A negative nSteps lowers the count.
            Interlocked.Add( ref nStepCount, nSteps );
        }
        public static Int32 StepTotal 
        {
            get { return ( Int32 )Interlocked.Read( ref nStepTotal ); }
            set { Interlocked.Exchange( ref nStepTotal, value ); }
        }
        public static bool StepAbort 
        {
            get { return ( Interlocked.Read( ref nStepAbort ) != 0 ); }
            set { Interlocked.Exchange( ref nStepAbort, ( value ) ? 1 : 0 ); }
        }
        public static bool Prompting
        {
            get { return ( Interlocked.Read( ref nPrompting ) != 0 ); }
            set { Interlocked.Exchange( ref nPrompting, ( value ) ? 1 : 0 ); }
        }
        public static void StepComplete() {
            // used to force bar to completion state.
            Interlocked.Exchange( ref nStepCount, nStepTotal );     
        }

    }
}
