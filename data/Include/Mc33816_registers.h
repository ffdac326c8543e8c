// Helper macros for reading/writing register values

#ifndef __MC33816_REGISTERS_H__
#define __MC33816_REGISTERS_H__


// x140_Ls_diag_config_RD : Low side driver diagnostics: Vds comparator filter value and 'disable window' time after a gate change
#define x140_Ls_diag_config_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x140_Ls_diag_config_WR : Low side driver diagnostics: Vds comparator filter value and 'disable window' time after a gate change
#define x140_Ls_diag_config_WR(value) \
    ((value << 0))

// x143_Ls_diag_config_RD : Low side driver diagnostics: Vds comparator filter value and 'disable window' time after a gate change
#define x143_Ls_diag_config_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x143_Ls_diag_config_WR : Low side driver diagnostics: Vds comparator filter value and 'disable window' time after a gate change
#define x143_Ls_diag_config_WR(value) \
    ((value << 0))

// x141_Ls_error_table_RD : Low side driver Vds error table: which driver command and Vds comparator states raise a diagnostic interrupt
#define x141_Ls_error_table_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x141_Ls_error_table_WR : Low side driver Vds error table: which driver command and Vds comparator states raise a diagnostic interrupt
#define x141_Ls_error_table_WR(value) \
    ((value << 0))

// x144_Ls_error_table_RD : Low side driver Vds error table: which driver command and Vds comparator states raise a diagnostic interrupt
#define x144_Ls_error_table_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x144_Ls_error_table_WR : Low side driver Vds error table: which driver command and Vds comparator states raise a diagnostic interrupt
#define x144_Ls_error_table_WR(value) \
    ((value << 0))

// x153_Hs_diag_config_RD : High side driver diagnostics: Vds and Vsrc comparator filter value and 'disable window' time after a gate change
#define x153_Hs_diag_config_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x153_Hs_diag_config_WR : High side driver diagnostics: Vds and Vsrc comparator filter value and 'disable window' time after a gate change
#define x153_Hs_diag_config_WR(value) \
    ((value << 0))

// x156_Hs_diag_config_RD : High side driver diagnostics: Vds and Vsrc comparator filter value and 'disable window' time after a gate change
#define x156_Hs_diag_config_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x156_Hs_diag_config_WR : High side driver diagnostics: Vds and Vsrc comparator filter value and 'disable window' time after a gate change
#define x156_Hs_diag_config_WR(value) \
    ((value << 0))

// x154_Hs_error_table_RD : High side driver Vds and Vsrc error tables: which driver command and comparator states raise a diagnostic interrupt
#define x154_Hs_error_table_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x154_Hs_error_table_WR : High side driver Vds and Vsrc error tables: which driver command and comparator states raise a diagnostic interrupt
#define x154_Hs_error_table_WR(value) \
    ((value << 0))

// x157_Hs_error_table_RD : High side driver Vds and Vsrc error tables: which driver command and comparator states raise a diagnostic interrupt
#define x157_Hs_error_table_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x157_Hs_error_table_WR : High side driver Vds and Vsrc error tables: which driver command and comparator states raise a diagnostic interrupt
#define x157_Hs_error_table_WR(value) \
    ((value << 0))

// x180_Diag_sensitivity_RD : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x180_Diag_sensitivity_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x180_Diag_sensitivity_WR : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x180_Diag_sensitivity_WR(value) \
    ((value << 0))

// x181_Diag_sensitivity_RD : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x181_Diag_sensitivity_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x181_Diag_sensitivity_WR : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x181_Diag_sensitivity_WR(value) \
    ((value << 0))

// x182_Diag_sensitivity_RD : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x182_Diag_sensitivity_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x182_Diag_sensitivity_WR : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x182_Diag_sensitivity_WR(value) \
    ((value << 0))

// x183_Diag_sensitivity_RD : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x183_Diag_sensitivity_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x183_Diag_sensitivity_WR : Each channel and core's sensitivity to diagnostic interrupts from the Vds and Vsrc error tables
#define x183_Diag_sensitivity_WR(value) \
    ((value << 0))

// x184_Out_access_RD : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x184_Out_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x184_Out_access_WR : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x184_Out_access_WR(value) \
    ((value << 0))

// x185_Out_access_RD : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x185_Out_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x185_Out_access_WR : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x185_Out_access_WR(value) \
    ((value << 0))

// x186_Out_access_RD : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x186_Out_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x186_Out_access_WR : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x186_Out_access_WR(value) \
    ((value << 0))

// x187_Out_access_RD : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x187_Out_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x187_Out_access_WR : Each channel and core's access, allowed or blocked, to the high side and low side drivers
#define x187_Out_access_WR(value) \
    ((value << 0))

// x188_Cur_block_access_RD : Each channel and core's access, allowed or blocked, to the current sense blocks and DAC 4-Low/4-High/4-Negative
#define x188_Cur_block_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x188_Cur_block_access_WR : Each channel and core's access, allowed or blocked, to the current sense blocks and DAC 4-Low/4-High/4-Negative
#define x188_Cur_block_access_WR(value) \
    ((value << 0))

// x189_Cur_block_access_RD : Each channel and core's access, allowed or blocked, to the current sense blocks and DAC 4-Low/4-High/4-Negative
#define x189_Cur_block_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x189_Cur_block_access_WR : Each channel and core's access, allowed or blocked, to the current sense blocks and DAC 4-Low/4-High/4-Negative
#define x189_Cur_block_access_WR(value) \
    ((value << 0))

// x18A_Vds_threshold_hs_RD : High side drivers' programmable Vds threshold commands, 0-7 each
#define x18A_Vds_threshold_hs_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x18A_Vds_threshold_hs_WR : High side drivers' programmable Vds threshold commands, 0-7 each
#define x18A_Vds_threshold_hs_WR(value) \
    ((value << 0))

// x18B_Vsrc_threshold_hs_RD : High side drivers' programmable Vsrc threshold commands, 0-7 each
#define x18B_Vsrc_threshold_hs_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x18B_Vsrc_threshold_hs_WR : High side drivers' programmable Vsrc threshold commands, 0-7 each
#define x18B_Vsrc_threshold_hs_WR(value) \
    ((value << 0))

// x18C_Vds_threshold_ls_RD : Low side drivers' programmable Vds threshold commands, 0-7 each
#define x18C_Vds_threshold_ls_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x18C_Vds_threshold_ls_WR : Low side drivers' programmable Vds threshold commands, 0-7 each
#define x18C_Vds_threshold_ls_WR(value) \
    ((value << 0))

// x18D_Vds_threshold_ls_RD : Low side drivers' programmable Vds threshold commands, 0-7 each
#define x18D_Vds_threshold_ls_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x18D_Vds_threshold_ls_WR : Low side drivers' programmable Vds threshold commands, 0-7 each
#define x18D_Vds_threshold_ls_WR(value) \
    ((value << 0))

// x18E_Hs_slewrate_RD : High side drivers' slew rate settings; the 'stslew' instruction can select the fast rate instead
#define x18E_Hs_slewrate_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x18E_Hs_slewrate_WR : High side drivers' slew rate settings; the 'stslew' instruction can select the fast rate instead
#define x18E_Hs_slewrate_WR(value) \
    ((value << 0))

// x18F_Ls_slewrate_RD : Low side drivers' slew rate settings; the 'stslew' instruction can select the fast rate instead
#define x18F_Ls_slewrate_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x18F_Ls_slewrate_WR : Low side drivers' slew rate settings; the 'stslew' instruction can select the fast rate instead
#define x18F_Ls_slewrate_WR(value) \
    ((value << 0))

// x198_Cur_filter_RD : Current sense feedback comparator filter values
#define x198_Cur_filter_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x198_Cur_filter_WR : Current sense feedback comparator filter values
#define x198_Cur_filter_WR(value) \
    ((value << 0))

// x199_Cur_filter_RD : Current sense feedback comparator filter values
#define x199_Cur_filter_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x199_Cur_filter_WR : Current sense feedback comparator filter values
#define x199_Cur_filter_WR(value) \
    ((value << 0))

// x19A_Cur_filter_RD : Current sense feedback comparator filter values
#define x19A_Cur_filter_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x19A_Cur_filter_WR : Current sense feedback comparator filter values
#define x19A_Cur_filter_WR(value) \
    ((value << 0))

// x19B_Boost_dac_RD : Boost DAC value
#define x19B_Boost_dac_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x19B_Boost_dac_WR : Boost DAC value
#define x19B_Boost_dac_WR(value) \
    ((value << 0))

// x19C_Boost_dac_access_RD : Each channel and core's access, allowed or blocked, to the boost DAC
#define x19C_Boost_dac_access_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x19C_Boost_dac_access_WR : Each channel and core's access, allowed or blocked, to the boost DAC
#define x19C_Boost_dac_access_WR(value) \
    ((value << 0))

// x19D_Boost_filter_RD : Boost comparator filter value
#define x19D_Boost_filter_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x19D_Boost_filter_WR : Boost comparator filter value
#define x19D_Boost_filter_WR(value) \
    ((value << 0))

// x19E_Cur_dac_RD : Current sense DAC values
#define x19E_Cur_dac_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x19E_Cur_dac_WR : Current sense DAC values
#define x19E_Cur_dac_WR(value) \
    ((value << 0))

// x19F_Cur_dac_RD : Current sense DAC values
#define x19F_Cur_dac_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x19F_Cur_dac_WR : Current sense DAC values
#define x19F_Cur_dac_WR(value) \
    ((value << 0))

// x1A1_Dac_4l_RD : DAC 4-Low value
#define x1A1_Dac_4l_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x1A1_Dac_4l_WR : DAC 4-Low value
#define x1A1_Dac_4l_WR(value) \
    ((value << 0))

// x1A2_Dac_4h_RD : DAC 4-High value
#define x1A2_Dac_4h_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x1A2_Dac_4h_WR : DAC 4-High value
#define x1A2_Dac_4h_WR(value) \
    ((value << 0))

// x1A3_Dac_4neg_RD : DAC 4-Negative value
#define x1A3_Dac_4neg_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x1A3_Dac_4neg_WR : DAC 4-Negative value
#define x1A3_Dac_4neg_WR(value) \
    ((value << 0))

// x1A4_Bias_config_RD : Bias currents of the high side and low side drivers
#define x1A4_Bias_config_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x1A4_Bias_config_WR : Bias currents of the high side and low side drivers
#define x1A4_Bias_config_WR(value) \
    ((value << 0))

// x1A9_Dac_settling_RD : Global DAC settling value; the effective settling time adds each DAC's filter time
#define x1A9_Dac_settling_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x1A9_Dac_settling_WR : Global DAC settling value; the effective settling time adds each DAC's filter time
#define x1A9_Dac_settling_WR(value) \
    ((value << 0))

// x1C5_Driver_config_RD : Driver configuration, including the VBoost voltage divider (vboost_mon_en)
#define x1C5_Driver_config_RD(RegVal_u16, value) \
    { value = ((RegVal_u16 >> 0) & 0xFFFF); }

// x1C5_Driver_config_WR : Driver configuration, including the VBoost voltage divider (vboost_mon_en)
#define x1C5_Driver_config_WR(value) \
    ((value << 0))

#endif // __MC33816_REGISTERS_H__
