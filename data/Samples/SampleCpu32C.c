// Sample 'C' function for the CPU32.
//
// MyFunc adds up the values of an array.

int MyFuncTotal;

int MyFunc(const int *values, int count)
{
    int i;
    int total = 0;

    for (i = 0; i < count; i++)
    {
        total += values[i];
    }

    MyFuncTotal = total;
    return total;
}

int main(void)
{
    static const int values[] = { 1, 2, 3, 4 };

    MyFunc(values, 4);
    return 0;
}
