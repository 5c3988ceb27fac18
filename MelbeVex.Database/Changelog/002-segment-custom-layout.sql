-- Segment.CustomLayoutJson (021 SegmentMapper): the scoring layout JSON that 041 imports.
alter table Segment add column CustomLayoutJson LONGTEXT;
