/*
 * Runs one batch pass for the queue named by args[0].
 */
namespace directsync4e_synchronizer_batch
{
    class Program
    {
        static void Main(string[] args)
        {
            DoIt erste = new DoIt();
           erste.Start(args[0]);
        }
    }
}
