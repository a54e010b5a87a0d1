<?xml version="1.0" encoding="utf-8"?>
<exerciser_setup xmlns="http://tempuri.org/exerciser_setup.xsd" xmlns:msdata="urn:schemas-microsoft-com:xml-msdata" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance">
  <description>rich setup</description>
  <GeneralSetup>
    <PatternMatcher>
      <TLPPattern>
        <PatternValue name="eHeaderDword0" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword1" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword2" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword3" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword0" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword1" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword2" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword3" data="0x0" mask="0x0" />
      </TLPPattern>
      <TLPPattern>
        <PatternValue name="eHeaderDword0" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword1" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword2" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword3" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword0" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword1" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword2" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword3" data="0x0" mask="0x0" />
      </TLPPattern>
      <TLPPattern>
        <PatternValue name="eHeaderDword0" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword1" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword2" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword3" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword0" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword1" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword2" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword3" data="0x0" mask="0x0" />
      </TLPPattern>
      <TLPPattern>
        <PatternValue name="eHeaderDword0" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword1" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword2" data="0x0" mask="0x0" />
        <PatternValue name="eHeaderDword3" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword0" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword1" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword2" data="0x0" mask="0x0" />
        <PatternValue name="ePayloadDword3" data="0x0" mask="0x0" />
      </TLPPattern>
    </PatternMatcher>
    <TriggerOut>
      <ProtocolError>true</ProtocolError>
      <PatternMatcher>false</PatternMatcher>
      <DataCompare>false</DataCompare>
    </TriggerOut>
  </GeneralSetup>
  <BlockMemorySetup>
    <HWChannel channel="0">
      <TLPRequest>
        <Header>
IAAAAQAAAA8AAAABAAAAAA==</Header>
        <BLOCK_LEN>1</BLOCK_LEN>
        <BLOCK_RESOURCE>1</BLOCK_RESOURCE>
        <BLOCK_INTADDR>0</BLOCK_INTADDR>
        <BLOCK_PATTERN_TERM>0</BLOCK_PATTERN_TERM>
        <BLOCK_REPEAT>0</BLOCK_REPEAT>
        <BLOCK_WAITREPEAT>0</BLOCK_WAITREPEAT>
      </TLPRequest>
      <TLPRequest>
        <Header>
QAAAAQAAAA8AAAAAAAAAAA==</Header>
        <BLOCK_LEN>1</BLOCK_LEN>
        <BLOCK_RESOURCE>1</BLOCK_RESOURCE>
        <BLOCK_INTADDR>0</BLOCK_INTADDR>
        <BLOCK_PATTERN_TERM>0</BLOCK_PATTERN_TERM>
        <BLOCK_REPEAT>0</BLOCK_REPEAT>
        <BLOCK_WAITREPEAT>0</BLOCK_WAITREPEAT>
      </TLPRequest>
      <TLPReqBehavior>
        <BEH_CHUNKS>1024</BEH_CHUNKS>
        <BEH_REPEAT>0</BEH_REPEAT>
        <BEH_PRIORITY>1</BEH_PRIORITY>
        <BEH_AUTOTAG>1</BEH_AUTOTAG>
        <BEH_TAG>0</BEH_TAG>
        <BEH_GAP>0</BEH_GAP>
        <BEH_TD>0</BEH_TD>
        <BEH_WRONG_TD>0</BEH_WRONG_TD>
        <BEH_INCORRECT_ECRC>0</BEH_INCORRECT_ECRC>
        <BEH_INCORRECT_LCRC>0</BEH_INCORRECT_LCRC>
        <BEH_INCORRECT_DISP>0</BEH_INCORRECT_DISP>
        <BEH_WRONG_PYLD_SIZE>0</BEH_WRONG_PYLD_SIZE>
        <BEH_EP>0</BEH_EP>
        <BEH_NULLIFIED_TLP>0</BEH_NULLIFIED_TLP>
        <BEH_REPLACE_STP>0</BEH_REPLACE_STP>
        <BEH_REPLACE_END>0</BEH_REPLACE_END>
        <BEH_REPLACE_SEQNO>0</BEH_REPLACE_SEQNO>
      </TLPReqBehavior>
      <Repeat>3</Repeat>
    </HWChannel>
    <HWChannel channel="1">
      <Repeat>1</Repeat>
    </HWChannel>
    <HWChannel channel="2">
      <Repeat>1</Repeat>
    </HWChannel>
  </BlockMemorySetup>
  <SendImmediateSetup>
    <SendImmediate slot="0">
    </SendImmediate>
  </SendImmediateSetup>
  <TCVCMappingSetup>
    <Mapping tc="0">0</Mapping>
    <Mapping tc="1">1</Mapping>
    <Mapping tc="2">0</Mapping>
    <Mapping tc="3">0</Mapping>
    <Mapping tc="4">0</Mapping>
    <Mapping tc="5">0</Mapping>
    <Mapping tc="6">0</Mapping>
    <Mapping tc="7">0</Mapping>
  </TCVCMappingSetup>
  <CompletionSetup>
    <CompletionQueue queue="0">
      <TLPCompletionLine>
        <BEH_COMPSTATUS>0</BEH_COMPSTATUS>
        <BEH_RCB_COUNT>1</BEH_RCB_COUNT>
        <BEH_REPEAT>2</BEH_REPEAT>
        <BEH_PRIORITY>1</BEH_PRIORITY>
        <BEH_TD>0</BEH_TD>
        <BEH_WRONG_TD>0</BEH_WRONG_TD>
        <BEH_INCORRECT_ECRC>0</BEH_INCORRECT_ECRC>
        <BEH_INCORRECT_LCRC>0</BEH_INCORRECT_LCRC>
        <BEH_INCORRECT_DISP>0</BEH_INCORRECT_DISP>
        <BEH_WRONG_PYLD_SIZE>0</BEH_WRONG_PYLD_SIZE>
        <BEH_EP>0</BEH_EP>
        <BEH_NULLIFIED_TLP>0</BEH_NULLIFIED_TLP>
        <BEH_REPLACE_STP>0</BEH_REPLACE_STP>
        <BEH_REPLACE_END>0</BEH_REPLACE_END>
        <BEH_REPLACE_SEQNO>0</BEH_REPLACE_SEQNO>
        <BEH_DISCARD>0</BEH_DISCARD>
      </TLPCompletionLine>
    </CompletionQueue>
    <CompletionQueue queue="1">
      <TLPCompletionLine>
        <BEH_COMPSTATUS>0</BEH_COMPSTATUS>
        <BEH_RCB_COUNT>1</BEH_RCB_COUNT>
        <BEH_REPEAT>0</BEH_REPEAT>
        <BEH_PRIORITY>1</BEH_PRIORITY>
        <BEH_TD>0</BEH_TD>
        <BEH_WRONG_TD>0</BEH_WRONG_TD>
        <BEH_INCORRECT_ECRC>0</BEH_INCORRECT_ECRC>
        <BEH_INCORRECT_LCRC>0</BEH_INCORRECT_LCRC>
        <BEH_INCORRECT_DISP>0</BEH_INCORRECT_DISP>
        <BEH_WRONG_PYLD_SIZE>0</BEH_WRONG_PYLD_SIZE>
        <BEH_EP>0</BEH_EP>
        <BEH_NULLIFIED_TLP>0</BEH_NULLIFIED_TLP>
        <BEH_REPLACE_STP>0</BEH_REPLACE_STP>
        <BEH_REPLACE_END>0</BEH_REPLACE_END>
        <BEH_REPLACE_SEQNO>0</BEH_REPLACE_SEQNO>
        <BEH_DISCARD>0</BEH_DISCARD>
      </TLPCompletionLine>
    </CompletionQueue>
  </CompletionSetup>
  <ErrorSetup>
    <tx_lane_skews>
      <lane>0</lane>
      <lane>0</lane>
      <lane>0</lane>
      <lane>0</lane>
      <lane>0</lane>
      <lane>0</lane>
      <lane>0</lane>
      <lane>0</lane>
    </tx_lane_skews>
    <flowcontrol_hwa_pd>64</flowcontrol_hwa_pd>
    <flowcontrol_hwa_ph>64</flowcontrol_hwa_ph>
    <flowcontrol_hwa_npd>64</flowcontrol_hwa_npd>
    <flowcontrol_hwa_nph>64</flowcontrol_hwa_nph>
    <flowcontrol_hwa_cd>64</flowcontrol_hwa_cd>
    <flowcontrol_hwa_ch>64</flowcontrol_hwa_ch>
    <flowcontrol_hwb_pd>64</flowcontrol_hwb_pd>
    <flowcontrol_hwb_ph>64</flowcontrol_hwb_ph>
    <flowcontrol_hwb_npd>64</flowcontrol_hwb_npd>
    <flowcontrol_hwb_nph>64</flowcontrol_hwb_nph>
    <flowcontrol_hwb_cd>64</flowcontrol_hwb_cd>
    <flowcontrol_hwb_ch>64</flowcontrol_hwb_ch>
    <fc_resend_period>300</fc_resend_period>
    <fc_update_period>5000</fc_update_period>
    <nak_err_seq_number>0</nak_err_seq_number>
    <nak_err_times>0</nak_err_times>
    <nak_err_enable>0</nak_err_enable>
    <replace_stp>507</replace_stp>
    <replace_end>509</replace_end>
    <offset_seqno>0</offset_seqno>
    <delay_comp_queue0>0</delay_comp_queue0>
    <delay_comp_queue1>0</delay_comp_queue1>
  </ErrorSetup>
  <ProtocolCheckerSetup>
    <rule name="MalformedTLP">
      <description>Malformed TLP</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>true</masked>
    </rule>
    <rule name="UnsupportedRequest">
      <description>Unsupported Request</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="UnexpectedCompletion">
      <description>Unexpected Completion</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="CompletionTimeout">
      <description>Completion Timeout</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="ReceiverOverflow">
      <description>Receiver Overflow</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="FlowControlProtocol">
      <description>Flow Control Protocol</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="DataLinkProtocol">
      <description>Data Link Protocol</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="BadTLP">
      <description>Bad TLP</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="BadDLLP">
      <description>Bad DLLP</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="ReplayTimerTimeout">
      <description>Replay Timer Timeout</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="ReplayNumRollover">
      <description>Replay Num Rollover</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="PoisonedTLP">
      <description>Poisoned TLP</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
    <rule name="ECRCError">
      <description>ECRC Error</description>
      <violated>false</violated>
      <firstViolated>false</firstViolated>
      <masked>false</masked>
    </rule>
  </ProtocolCheckerSetup>
</exerciser_setup>