-- SegmentSkatingComponent and SegmentDeduction (021 SegmentSkatingComponentMapper, SegmentDeductionMapper):
-- each segment parameter owns its own list, so a type is unique within its parameter, not table-wide.
alter table SegmentSkatingComponent drop index Type, add unique (SegmentParameter_Id, Type);
alter table SegmentDeduction drop index Type, add unique (SegmentParameter_Id, Type);
