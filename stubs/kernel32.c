/*
 * Stand-in for Windows' kernel32, built to libkernel32.so beside MECG.exe for Mono on Linux,
 * which loads it for [DllImport("kernel32")]. It holds the one call that the program makes.
 */

/* On Linux a child process already writes to its parent's terminal: attaching succeeds. */
int AttachConsole(unsigned int processId)
{
    (void)processId;
    return 1;
}
