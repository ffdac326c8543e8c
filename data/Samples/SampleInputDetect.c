// Sample 'C' input detect function for a GTM MCS channel.
//
// mcs_main_ch1 waits for each change of its input and counts the edges.

unsigned int EdgeCount;

void mcs_main_ch1(void)
{
    EdgeCount = 0;

    for (;;)
    {
        // Wait for the next edge on the channel's input
        __mcs_wait_input();
        EdgeCount++;
    }
}
