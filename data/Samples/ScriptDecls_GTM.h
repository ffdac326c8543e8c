// !!!   THIS IS AN AUTO-GENERATED FILE   !!!
// !!!   DO NOT EDIT                      !!!

// Script enum and function C declarations

// basic types
typedef int S32;
typedef unsigned int U32;
typedef unsigned int F64; // because the targets do not support floating point
typedef unsigned int U1_NUMBER;
typedef unsigned int U2_NUMBER;
typedef unsigned int U3_NUMBER;
typedef unsigned int U4_NUMBER;
typedef unsigned int U5A_NUMBER;
typedef unsigned int U5B_NUMBER;
typedef unsigned int U6_NUMBER;
typedef unsigned int U7_NUMBER;
typedef unsigned int U8_NUMBER;
typedef unsigned int U9_NUMBER;
typedef unsigned int U16_NUMBER;
typedef unsigned int U24_NUMBER;
typedef unsigned long int U32_NUMBER;
typedef char * STRING;
typedef unsigned int F64_NUMBER; // because the targets do not support floating point

// dummy target variables to support script <target>.<script command> syntax
U32 eTPU_A;
U32 eTPU_B;
U32 Host;
U32 Ch1_Core0;
U32 Ch1_Core1;
U32 Ch2_Core0;
U32 Ch2_Core1;
U32 GTM_Cluster0;
U32 GTM_Cluster1;
U32 GTM_Cluster2;
U32 GTM_Cluster3;
U32 GTM_Cluster4;
U32 GTM_Cluster5;
U32 GTM_Cluster6;
U32 GTM_Cluster7;
U32 GTM_Cluster8;
U32 GTM_Cluster9;

// enum types
typedef enum
{
    PASS = 0,
    FAIL = 1,
} SCRIPT_EXIT_TYPE;
typedef enum
{
    TOOL_MTDT = 0,
} TOOL_TYPE;

// script function declarations
void print(STRING);
void exit(SCRIPT_EXIT_TYPE);
void set_clk_period(U32_NUMBER);
void wait_time(U32_NUMBER);
void at_time(U32_NUMBER);
void write_val(STRING, STRING);
void verify_val(STRING, STRING, STRING);
void verify_version(U32_NUMBER, U32_NUMBER, U32_NUMBER, STRING);
void verify_version_ex(TOOL_TYPE, U32_NUMBER, U32_NUMBER, U32_NUMBER, STRING);
void set_ebehavior_pin_tolerance(U32_NUMBER);
