/*
 * Pairs a thread name with an integer ID for Worker's thread methods.
 */
namespace directsync4i_send_sv
{
    public class Threadinfo
    {
        public string Threadname;
        public int ThreadID;
    }
}
